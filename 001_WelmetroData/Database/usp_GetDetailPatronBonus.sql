SELECT * FROM DetailPatronBonus WHERE CommissionId = @CommissionId;
