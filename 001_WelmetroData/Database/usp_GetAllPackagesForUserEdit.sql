SELECT PackageId, Name FROM Packages;
