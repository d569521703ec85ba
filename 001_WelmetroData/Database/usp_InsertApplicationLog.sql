INSERT INTO ApplicationLog (Message, TypeLog, CreationTime) VALUES (@Message, @TypeLog, @CreationTime);
