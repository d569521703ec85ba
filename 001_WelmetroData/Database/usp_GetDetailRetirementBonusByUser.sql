SELECT * FROM DetailRetirementBonus WHERE CommissionId = @CommissionId;
