/*
 * Recalculates commission bonuses for a commission period, answers commission queries, and writes
 * commission spreadsheets. Most Recalculation methods first clear the period's stored bonus, then
 * load the period's inputs and pass each row to a private helper that computes an amount and
 * writes it back through the data layer, often in parallel. Every Recalculation method catches any
 * exception and returns false instead of throwing. The patron and retirement bonuses pay a
 * percentage of purchase points to each qualifying level of a member's upline, using fixed tables
 * built in code, while the team and school bonuses use rule rows loaded from the data layer. The
 * two report methods fetch rows, write them to an .xlsx file with NPOI under
 * StaticFiles/ReportCommission, and return only the file name.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Welmetro.Domain
{
    /// <summary>
    /// Keeps no mutable state of its own; its only fields are the data-access objects set in the
    /// constructor, and the parallel recalculations call these from several threads at once.
    /// </summary>
    public class UserCommissionManager
    {
        private readonly IUserCommissionDAL _userCommissionDAL;
        private readonly IPurchaseDAL _purchaseDAL;
        private readonly ICommissionWholesaleDAL _commissionWholesaleDAL;
        private readonly ITravelPointsDAL _travelPointsDAL;

        /// <summary>
        /// Stores the injected dependencies as given; none is checked for null, so a missing one
        /// fails only when a method first uses it.
        /// </summary>
        public UserCommissionManager(IUserCommissionDAL userCommissionDAL, IPurchaseDAL purchaseDAL, ICommissionWholesaleDAL commissionWholesaleDAL, ITravelPointsDAL travelPointsDAL)
        {
            _userCommissionDAL = userCommissionDAL;
            _purchaseDAL = purchaseDAL;
            _commissionWholesaleDAL = commissionWholesaleDAL;
            _travelPointsDAL = travelPointsDAL;
        }
        /// <summary>
        /// Builds one member's commission view: a base record for the user and period, then four
        /// more lookups attached to it.
        /// </summary>
        public CommissionByUser GetCommissionByUser(RequestUserCommissionByUser request)
        {
            // This record must not be null, because its CommissionId keys the two bonus-detail
            // lookups below.
            CommissionByUser commissionByUser = _userCommissionDAL.GetCommissionByUser(request.UserId, request.CommissionPeriodId);

            // The history and the amount still to be collected are looked up by user only, so they
            // are not limited to the requested period.
            commissionByUser.HistoricalCommission = _userCommissionDAL.GetHistoricalCommissionByUser(request.UserId);
            commissionByUser.DetailPatronBonus = _userCommissionDAL.GetDetailPatronBonus(commissionByUser.CommissionId);
            commissionByUser.detailRetirementBonus = _userCommissionDAL.GetDetailRetirementBonusByUser(commissionByUser.CommissionId);
            commissionByUser.CommissionToBeCollected = _userCommissionDAL.GetCommissionToBeCollected(request.UserId); 

            return commissionByUser;
        }
        /// <summary>
        /// Rebuilds the period's patron bonus. Any exception, including the AggregateException
        /// raised when a parallel worker throws, makes it return false. Rows that were already
        /// written stay in place.
        /// </summary>
        public bool RecalculationPatronBonus(RequestCommissionPeriodId requestRecalculation)
        {
            try
            {
                // The period is cleared first, so a failure later in the run leaves the period
                // partly rebuilt.
                _userCommissionDAL.CleanPatronBonusByPeriod(requestRecalculation.CommissionPeriodId);

                // The table is built once and only read by the parallel workers.
                Dictionary<int, DictionaryForPatronBonus> dictionaryPatronBonus = GetDictionaryPatronBonus();

                var purchases = _purchaseDAL.GetPurchasesForPatronBonus(requestRecalculation.CommissionPeriodId);
                // At most five purchase rows are processed at a time; each row makes its own
                // data-layer calls.
                Parallel.ForEach(purchases, new ParallelOptions { MaxDegreeOfParallelism = 5 }, group => {
                   ProcessPatronBonus(group, requestRecalculation.CommissionPeriodId, dictionaryPatronBonus);
                });

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }

        }
        /// <summary>
        /// Pays the bonus from one purchase row up the buyer's network. The position in the
        /// returned list is the level: index 0 uses table key 0 and is written to Level1. Example:
        /// with RealPoints 200, a first-level member with RangeId 2 and PackageId 1 gets 200 × 0.75
        /// = 150.0, while a third-level member with PackageId 1 gets nothing, because key 2
        /// requires PackageId 2.
        /// </summary>
        private void ProcessPatronBonus(PurchasesForPatronBonus purchasesForPatron, int commissionPeriodId, Dictionary<int, DictionaryForPatronBonus> dictionaryPatronBonus)
        {
            List<UserNetworkForPatronBonus> getUserNetwork = _userCommissionDAL.GetUserNetworkForPatronBonus(purchasesForPatron.UserId, commissionPeriodId);

            for (int i = 0; i < getUserNetwork.Count; i++)
            {
                // The result of TryGetValue is not checked, so the table must have a key for every
                // index that the network list can reach.
                dictionaryPatronBonus.TryGetValue(i, out DictionaryForPatronBonus dictionaryData);

                // A member must meet both minimums for that level. Members who miss them are
                // skipped, and the loop moves on to the next level, so a gap does not stop payment
                // further up.
                if (getUserNetwork[i].RangeId >= dictionaryData.RangeId && getUserNetwork[i].PackageId >= dictionaryData.PackageId)
                {
                    // Points are multiplied by a fraction, not a whole-number percent; 0.30 means
                    // 30%.
                    double value = purchasesForPatron.RealPoints * dictionaryData.Percentage;

                    // The rounded amount goes into PatronBonus and into exactly one Level field
                    // chosen by the index, and every other Level field is 0. Math.Round uses
                    // banker's rounding, so 37.035 becomes 37.0.
                    DataForUpdatePatronBonus dataForUpdate = new DataForUpdatePatronBonus
                    {
                        CommissionPeriodId = commissionPeriodId,
                        UserId = getUserNetwork[i].UserID,
                        PatronBonus = Math.Round(value, 1),
                        Level1 = i == 0 ? Math.Round(value, 1) : 0,
                        Level2 = i == 1 ? Math.Round(value, 1) : 0,
                        Level3 = i == 2 ? Math.Round(value, 1) : 0,
                        Level4 = i == 3 ? Math.Round(value, 1) : 0,
                        Level5 = i == 4 ? Math.Round(value, 1) : 0,
                        Level6 = i == 5 ? Math.Round(value, 1) : 0,
                        Level7 = i == 6 ? Math.Round(value, 1) : 0
                    };
                    // Writes one update per qualifying member for each purchase row, so a member
                    // who appears under several buyers receives several updates.
                    _userCommissionDAL.UpdatePatronBonusByPeriod(dataForUpdate);
                }
            }
        }
        /// <summary>
        /// Maps level index to payout fraction and minimum RangeId and PackageId. Levels 0–4 pay
        /// 75%, 30%, 20%, 10% and 10%, with the requirements rising from range 1 and package 1 up
        /// to range 3 and package 3.
        /// </summary>
        private Dictionary<int, DictionaryForPatronBonus> GetDictionaryPatronBonus()
        {
            return new Dictionary<int, DictionaryForPatronBonus>
            {
                { 0, new DictionaryForPatronBonus { Percentage = 0.75, RangeId = 1, PackageId = 1 } },
                { 1, new DictionaryForPatronBonus { Percentage = 0.30, RangeId = 1, PackageId = 1 } },
                { 2, new DictionaryForPatronBonus { Percentage = 0.20, RangeId = 1, PackageId = 2 } },
                { 3, new DictionaryForPatronBonus { Percentage = 0.10, RangeId = 2, PackageId = 3 } },
                { 4, new DictionaryForPatronBonus { Percentage = 0.10, RangeId = 3, PackageId = 3 } },
            };
        }
        /// <summary>
        /// Rebuilds the period's retirement bonus with the same clear, load and parallel-process
        /// order as the patron bonus, and the same false-on-exception result.
        /// </summary>
        public bool RecalculationRetirementBonus(RequestCommissionPeriodId requestRecalculation)
        {
            try
            {
                _userCommissionDAL.CleanRetirementBonusByPeriod(requestRecalculation.CommissionPeriodId);

                Dictionary<int, DictionaryForRetirementBonus> dictionaryRetirementBonus = GetDictionaryRetirementBonus();


                var purchases = _purchaseDAL.GetPurchasesForRetirementBonus(requestRecalculation.CommissionPeriodId);
                // Runs five rows at a time. The shared table is only read here.
                Parallel.ForEach(purchases, new ParallelOptions { MaxDegreeOfParallelism = 5 }, group => {
                    ProcessRetirementBonus(group, requestRecalculation.CommissionPeriodId, dictionaryRetirementBonus);
                });

                return true;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Pays one purchase row's points up the network. Only RangeId is checked, because the
        /// table has no package rule. Example: RealPoints 100 with a third-level member (index 2)
        /// of RangeId 2 gives 100 × 0.30 = 30.0, written to RetirementBonus and Level3.
        /// </summary>
        private void ProcessRetirementBonus(PurchasesForRetirementBonus purchases, int commissionPeriodId, Dictionary<int, DictionaryForRetirementBonus> dictionaryRetirement)
        {
            List<UserNetworkForRetirementBonus> getUserNetwork = _userCommissionDAL.GetUserNetworkForRetirementBonus(purchases.UserId, commissionPeriodId);

            for (int i = 0; i < getUserNetwork.Count; i++)
            {
                // The unchecked lookup means the network list must not have more entries than the
                // table has keys (0–8).
                dictionaryRetirement.TryGetValue(i, out DictionaryForRetirementBonus dictionaryData);

                if (getUserNetwork[i].RangeId >= dictionaryData.RangeId)
                {
                    double value = purchases.RealPoints * dictionaryData.Percentage;

                    // Exactly one of Level1–Level9 carries the rounded amount, matching the index.
                    // Level10 is always written as 0, because no index maps to it.
                    DataForUpdateRetirementBonus dataForUpdate = new DataForUpdateRetirementBonus
                    {
                        CommissionPeriodId = commissionPeriodId,
                        UserId = getUserNetwork[i].UserID,
                        RetirementBonus = Math.Round(value, 1),
                        Level1 = i == 0 ? Math.Round(value, 1) : 0,
                        Level2 = i == 1 ? Math.Round(value, 1) : 0,
                        Level3 = i == 2 ? Math.Round(value, 1) : 0,
                        Level4 = i == 3 ? Math.Round(value, 1) : 0,
                        Level5 = i == 4 ? Math.Round(value, 1) : 0,
                        Level6 = i == 5 ? Math.Round(value, 1) : 0,
                        Level7 = i == 6 ? Math.Round(value, 1) : 0,
                        Level8 = i == 7 ? Math.Round(value, 1) : 0,
                        Level9 = i == 8 ? Math.Round(value, 1) : 0,
                        Level10 = 0
                    };
                    _userCommissionDAL.UpdateRetirementBonusByPeriod(dataForUpdate);
                }
            }
        }
        /// <summary>
        /// Level index maps to payout fraction and minimum RangeId. From level 2 on, the required
        /// range rises by one each level (2 through 8), while the fraction falls from 30% to 5%.
        /// </summary>
        private Dictionary<int, DictionaryForRetirementBonus> GetDictionaryRetirementBonus()
        {
            return new Dictionary<int, DictionaryForRetirementBonus>
            {
                { 0, new DictionaryForRetirementBonus { Percentage = 0.10, RangeId = 1 } },
                { 1, new DictionaryForRetirementBonus { Percentage = 0.20, RangeId = 1 } },
                { 2, new DictionaryForRetirementBonus { Percentage = 0.30, RangeId = 2 } },
                { 3, new DictionaryForRetirementBonus { Percentage = 0.20, RangeId = 3 } },
                { 4, new DictionaryForRetirementBonus { Percentage = 0.10, RangeId = 4 } },
                { 5, new DictionaryForRetirementBonus { Percentage = 0.05, RangeId = 5 } },
                { 6, new DictionaryForRetirementBonus { Percentage = 0.05, RangeId = 6 } },
                { 7, new DictionaryForRetirementBonus { Percentage = 0.05, RangeId = 7 } },
                { 8, new DictionaryForRetirementBonus { Percentage = 0.05, RangeId = 8 } }
            };
        }
        /// <summary>
        /// The RTI bonus is cleared and then computed entirely inside the data layer. If the update
        /// throws, the method returns false with the period already cleared.
        /// </summary>
        public bool RecalculationRTIBonus(RequestCommissionPeriodId requestRecalculation)
        {
            try
            {
                _userCommissionDAL.CleanRTIBonusByPeriod(requestRecalculation.CommissionPeriodId);
                _userCommissionDAL.UpdateRTIBonusByPeriod(requestRecalculation.CommissionPeriodId);  
                return true;

            }
            catch (Exception ex)
            {
                return false;
            }            
        }
        /// <summary>
        /// Returns one page of commissions together with the page count. Example: 45 matching rows
        /// with size 10 gives 4.5, which rounds up to 5 pages.
        /// </summary>
        public GetUserCommissionPagination GetUserCommissionForAdmin(RequestUserCommissionForAdmin request)
        {
            // Both operands are cast to double so the division keeps its fraction; integer
            // division would drop the partial last page before Math.Ceiling runs.
            double countPage = (double)_userCommissionDAL.CountCommissionForAdmin(request) / (double)request.size;
            return new GetUserCommissionPagination
            {
               TotalPages = (int)Math.Ceiling(countPage),
               Page = request.number,
               Size = request.size,
               UserCommissionForAdmin = _userCommissionDAL.GetCommissionForAdmin(request)
            };
        }
        /// <summary>
        /// Writes the network-with-commission report for a period and returns only the file name,
        /// which the caller combines with the report folder.
        /// </summary>
        public string GetReportNetworkWithCommission(RequestCommissionPeriodId request)
        {
            List<ReportNetworkWithCommission> result = _userCommissionDAL.GetReportNetworkWithCommission(request.CommissionPeriodId);

            // The name is a timestamp to the second. FileMode.Create replaces an existing file, so
            // two reports created in the same second share one file.
            var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            var updateFilePath = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportCommission") + "/" + fileName;            
            NPOI.SS.UserModel.IWorkbook iworkbook;
            iworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = iworkbook.CreateSheet("Puntos y Comision");
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            // The properties are read by reflection, and property index j selects both the
            // column's data and its header and width entries. The dictionaries below must
            // therefore follow the same order and have a key for every property, or the indexer
            // throws KeyNotFoundException.
            PropertyInfo[] propiedades = typeof(ReportNetworkWithCommission).GetProperties();
            int countColumns = propiedades.Count();

            NPOI.SS.UserModel.ICellStyle headerStyle = iworkbook.CreateCellStyle();
            NPOI.SS.UserModel.IFont headerFont = iworkbook.CreateFont();
            headerFont.IsBold = true; // Encabezados en negrita
            headerFont.Color = NPOI.SS.UserModel.IndexedColors.White.Index; // Letras blancas
            headerStyle.SetFont(headerFont);
            headerStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey40Percent.Index; // Fondo gris
            headerStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground; // Patrón de relleno sólido

            // Row 0 holds the styled headers, and each column width is set here as well.
            for (int i = 0; i < countColumns; i++)
            {
                NPOI.SS.UserModel.ICell headerCell = headerRow.CreateCell(i);
                headerCell.SetCellValue(GetDisplayNameReportNetworkWithCommission(i));
                headerCell.CellStyle = headerStyle;
                // NPOI widths are in 1/256 of a character width, so 20 becomes 5120, about 20
                // characters.
                sheet.SetColumnWidth(i, SetWidthColumnReportNetworkWithCommission(i) * 256);
            }

            for (int i = 0; i < result.Count; i++)
            {
                // Data starts at row 1, because row 0 is the header.
                NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(i + 1);

                for (int j = 0; j < countColumns; j++)
                {
                    NPOI.SS.UserModel.ICell cell = dataRow.CreateCell(j);
                    object value = propiedades[j].GetValue(result[i]);

                    // Int and double values are stored as numeric cells so Excel can sum them.
                    // Anything else is written as text, and null becomes an empty cell.
                    if (value is int intValue)
                        cell.SetCellValue(intValue);
                    else if (value is double doubleValue)
                        cell.SetCellValue(doubleValue);
                    else
                        cell.SetCellValue(value?.ToString() ?? string.Empty);
                }
            }
            // The file is written only after the whole workbook is built in memory. The using
            // block closes the stream even if the write throws.
            using (var fileStream = new FileStream(updateFilePath, FileMode.Create, FileAccess.Write))
            {
                iworkbook.Write(fileStream);
            }

            return fileName;
        }
        /// <summary>
        /// Column widths in characters, keyed by property index. The dictionary is rebuilt on every
        /// call.
        /// </summary>
        private int SetWidthColumnReportNetworkWithCommission(int i) 
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>
            {
                { 0, 20 },
                { 1, 10 },
                { 2, 35 },
                { 3, 40 },
                { 4, 13 },
                { 5, 13 },
                { 6, 15 },
                { 7, 13 },
                { 8, 13 },
                { 9, 13 },
                { 10, 13 },
                { 11, 13 }
            };
            return dictionary[i];
        }
        /// <summary>
        /// Spanish header labels, keyed by property index to match the order of the report type's
        /// properties.
        /// </summary>
        private string GetDisplayNameReportNetworkWithCommission(int i)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>
            {
                { 0, "Periodo" },
                { 1, "Usuario" },
                { 2, "Nombres" },
                { 3, "Apellidos" },
                { 4, "PP" },
                { 5, "VG" },
                { 6, "Status" },
                { 7, "Bono Patrocinio" },
                { 8, "Bono Jubilacion" },
                { 9, "BonoRTI" },
                { 10, "Bono Extra" },
                { 11, "Comisión Total" }
            };
            return dictionary[i];
        }
        /// <summary>
        /// Works the same way as the network report, but on ReportGeneralCommission rows, with a
        /// sheet named "Comision" and its own 13-column header and width tables.
        /// </summary>
        public string GetReportGeneralCommission(RequestCommissionPeriodId request)
        {
            List<ReportGeneralCommission> result = _userCommissionDAL.GetReportGeneralCommission(request.CommissionPeriodId);

            var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            var updateFilePath = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportCommission") + "/" + fileName;
            NPOI.SS.UserModel.IWorkbook iworkbook;
            iworkbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = iworkbook.CreateSheet("Comision");
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            // Thirteen properties are expected here, matching keys 0–12 in the two lookup methods
            // below.
            PropertyInfo[] propiedades = typeof(ReportGeneralCommission).GetProperties();
            int countColumns = propiedades.Count();

            NPOI.SS.UserModel.ICellStyle headerStyle = iworkbook.CreateCellStyle();
            NPOI.SS.UserModel.IFont headerFont = iworkbook.CreateFont();
            headerFont.IsBold = true; // Encabezados en negrita
            headerFont.Color = NPOI.SS.UserModel.IndexedColors.White.Index; // Letras blancas
            headerStyle.SetFont(headerFont);
            headerStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey40Percent.Index; // Fondo gris
            headerStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground; // Patrón de relleno sólido

            for (int i = 0; i < countColumns; i++)
            {
                NPOI.SS.UserModel.ICell headerCell = headerRow.CreateCell(i);
                headerCell.SetCellValue(GetDisplayNameReportGeneralCommission(i));
                headerCell.CellStyle = headerStyle;
                sheet.SetColumnWidth(i, SetWidthColumnReportGeneralCommission(i) * 256);
            }

            for (int i = 0; i < result.Count; i++)
            {
                NPOI.SS.UserModel.IRow dataRow = sheet.CreateRow(i + 1);

                for (int j = 0; j < countColumns; j++)
                {
                    NPOI.SS.UserModel.ICell cell = dataRow.CreateCell(j);
                    object value = propiedades[j].GetValue(result[i]);

                    if (value is int intValue)
                        cell.SetCellValue(intValue);
                    else if (value is double doubleValue)
                        cell.SetCellValue(doubleValue);
                    else
                        cell.SetCellValue(value?.ToString() ?? string.Empty);
                }
            }
            using (var fileStream = new FileStream(updateFilePath, FileMode.Create, FileAccess.Write))
            {
                iworkbook.Write(fileStream);
            }

            return fileName;
        }
        /// <summary>
        /// Widths for the general report; the total column at index 12 is one character wider than
        /// the bonus columns.
        /// </summary>
        private int SetWidthColumnReportGeneralCommission(int i)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>
            {
                { 0, 20 },
                { 1, 10 },
                { 2, 35 },
                { 3, 40 },
                { 4, 13 },
                { 5, 13 },
                { 6, 13 },
                { 7, 13 },
                { 8, 13 },
                { 9, 13 },
                { 10, 13 },
                { 11, 13 },
                { 12, 14 }
            };
            return dictionary[i];
        }
        /// <summary>
        /// Labels for the general report: identity columns, then eight bonus types, then the total.
        /// </summary>
        private string GetDisplayNameReportGeneralCommission(int i)
        {
            Dictionary<int, string> dictionary = new Dictionary<int, string>
            {
                { 0, "Periodo" },
                { 1, "Usuario" },
                { 2, "Nombres" },
                { 3, "Apellidos" },
                { 4, "Bono Patrocinio" },
                { 5, "Bono Jubilacion" },
                { 6, "Bono RTI" },
                { 7, "Bono Extra" },
                { 8, "Bono Equipo" },
                { 9, "Bono Libertad" },
                { 10, "Bono Escolaridad" },
                { 11, "Bono Mercadeo" },
                { 12, "Comision Total" }
            };
            return dictionary[i];
        }
        /// <summary>
        /// Passes the request straight through. Unlike the bool methods, this one does not catch
        /// exceptions.
        /// </summary>
        public DetailCommissionByCommissionId GetDetailCommissionByCommissionId(RequestCommissionId request)
        {
            return _userCommissionDAL.GetDetailCommissionByCommissionId(request);
        }
        /// <summary>
        /// Reports success as true; any exception from the data layer becomes false.
        /// </summary>
        public bool UpdateCommissionUserByCommissionId(RequestUpdateCommissionByCommissionId request)
        {
            try
            {
                _userCommissionDAL.UpdateCommissionUserByCommissionId(request);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Saves one wholesale commission per store row, one after another. There is no clear step,
        /// and an exception part way through leaves the earlier rows saved and returns false.
        /// </summary>
        public bool RecalculationCommissionWholesale(RequestCommissionPeriodId request)
        {
            try
            {
                List<PurchaseCommissionWholesale> listData = _purchaseDAL.GetRecalculationCommissionWholesale(request.CommissionPeriodId);

                foreach (var item in listData)
                {
                    _commissionWholesaleDAL.SaveCommissionWholesale(request.CommissionPeriodId, item.StoreId, item.CommissionWholesale);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }    
        /// <summary>
        /// Rebuilds the period's team bonus: clear, load evaluations and rules, then grant in
        /// parallel.
        /// </summary>
        public bool RecalculationTeamBonus(RequestCommissionPeriodId requestRecalculation)
        {
            try
            {
                //Limpiar historial 
                _userCommissionDAL.CleanTeamBonus(requestRecalculation.CommissionPeriodId);
                
                //Obtener usuario con evaluacion
                List<UserEvaluationForTeamBonus> getUserEvaluation = _userCommissionDAL.GetUserEvaluationForTeamBonus(requestRecalculation.CommissionPeriodId);

                //Obtener reglas
                var getRulesTeamBonus = _userCommissionDAL.GetRulesTeamBonus();

                //Otorgar el bono
                Parallel.ForEach(getUserEvaluation, new ParallelOptions { MaxDegreeOfParallelism = 3 }, group => {
                    // Three users at a time. The rule list is only read by the workers.
                    GrantTeamBonus(group, getRulesTeamBonus, requestRecalculation.CommissionPeriodId);
                });

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }                   
        }
        /// <summary>
        /// Grants the team bonus when a rule exists for the user's RangeId and the user's Elite
        /// count is at least that rule's VIP200. The amount paid is the commissionable patron
        /// amount capped at the rule's Limit.
        /// </summary>
        private void GrantTeamBonus(UserEvaluationForTeamBonus userData, List<RulesTeamBonusForRecalculation> rules, int commissionPeriodId)
        {
            // Only the first rule for a range is used; a user whose range has no rule gets
            // nothing.
            var getRule = rules.Where(x => x.RangeId == userData.RangeId).FirstOrDefault();
            if (getRule != null && userData.Elite >= getRule.VIP200)
            {
                //Buscar patrocinio comisionable
                double getAmountToCommission = _userCommissionDAL.GetPatronBonusCommissionByPatronId(userData.UserId, commissionPeriodId);

                // A zero or negative commissionable amount writes nothing.
                if (getAmountToCommission > 0)
                {
                    // Example: 850 against a Limit of 500 pays 500; 320 pays 320. The result is
                    // rounded to one decimal.
                    double value = getAmountToCommission > getRule.Limit ? getRule.Limit : getAmountToCommission;

                    UpdateTeamBonusCommission updata = new UpdateTeamBonusCommission
                    {
                        UserId = userData.UserId,
                        Amount = Math.Round(value, 1),
                        CommissionPeriodId = commissionPeriodId
                    };
                    _userCommissionDAL.UpdateTeamBonusCommission(updata);
                }
            }
        }
        /// <summary>
        /// Rebuilds the period's school bonus with the same clear, load and parallel-grant order as
        /// the team bonus.
        /// </summary>
        public bool RecalculationSchoolBonus(RequestCommissionPeriodId requestRecalculation)
        {
            try
            {
                //Limpiar historial 
                _userCommissionDAL.CleanHistorySchoolBonus(requestRecalculation.CommissionPeriodId);

                //Obtener usuario con evaluacion
                List<UserEvaluationForSchoolBonus> getUserEvaluation = _userCommissionDAL.GetUserEvaluationForSchoolBonus(requestRecalculation.CommissionPeriodId);

                //Obtener reglas
                var getRulesSchoolBonus = _userCommissionDAL.GetRulesSchoolBonus();
                                
                //Otorgar el bono
                Parallel.ForEach(getUserEvaluation, new ParallelOptions { MaxDegreeOfParallelism = 3 }, group => {
                    // An exception in any worker, such as Max on an empty rule list, is caught
                    // above and makes the method return false.
                    GrantSchoolBonus(group, getRulesSchoolBonus, requestRecalculation.CommissionPeriodId);
                });

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }        
        /// <summary>
        /// Decides whether a user wins a school bonus this period. The decision uses the IDs of
        /// rules the user won before, across all periods, and caps how many times a rule can be
        /// won.
        /// </summary>
        private void GrantSchoolBonus(UserEvaluationForSchoolBonus userData, List<RulesSchoolBonusForRecalculation> rules, int commissionPeriodId)
        {    
            //Validacion de si el user ya gano antes, y obtener el ID maximo de regla que gano
            //Si esta vacia es por que no habia ganado nada antes
            var getListRulesSchoolBonusIdByUser = _userCommissionDAL.GetRulesSchoolBonusIdByUser(userData.UserId);
                        
            //Rango maximo que existe en la tabla de reglas
            var maximumExistingRange = rules.Select(x => x.RangeId).Max();
            // A range above the highest range in the rules falls back to that highest range.
            // Example: with rules up to range 5, a user in range 7 is matched against the range-5
            // rule.
            var currentRangeFilter = (userData.RangeId > maximumExistingRange) ? maximumExistingRange : userData.RangeId;
                        
                        
            // A non-empty list means the user has won before, so the number of earlier wins must
            // be checked against a limit.
            if (getListRulesSchoolBonusIdByUser.Any())
            {
                // The highest rule ID won is taken as the rule the user last qualified for.
                var maximumRulesIdObtained = getListRulesSchoolBonusIdByUser.Max();

                // The earlier rule and the current-range rule are each looked up, and the one
                // allowing more wins is chosen; on a tie the earlier rule is kept. Both lookups
                // must find a rule, because their NumberOfTimesWon is read directly.
                var rlueWin = rules.Where(x => x.RulesSchoolBonusId == maximumRulesIdObtained).FirstOrDefault();
                var ruleForCurrentRange = rules.Where(x => x.RangeId == currentRangeFilter).FirstOrDefault();

                //Elija la regla por la cual puede ganar                
                var ruleWon = (ruleForCurrentRange.NumberOfTimesWon > rlueWin.NumberOfTimesWon) ? ruleForCurrentRange : rlueWin;

                // The count includes earlier wins under every rule. Example: two earlier wins and
                // a chosen rule allowing 3 gives 2 <= 3, so the bonus is granted; four earlier
                // wins would give nothing.
                if (getListRulesSchoolBonusIdByUser.Count() <= ruleWon.NumberOfTimesWon)
                {
                    SaveDataSchoolBonus(ruleWon, userData.UserId, commissionPeriodId, userData.RangeId);
                }
            }
            else
            {
                //Selecciona la regla del rango actual para que se pueda ganar por primera vez
                var ruleWon = rules.Where(x => x.RangeId == currentRangeFilter).FirstOrDefault();

                // A first-time winner always gets the rule for the current, capped range, with no
                // win-count check.
                SaveDataSchoolBonus(ruleWon, userData.UserId, commissionPeriodId, userData.RangeId);
            }
        }
        /// <summary>
        /// Records the win in the history and then adds the amount to the period's commission. The
        /// history row keeps the user's real RangeId, not the capped one used to choose the rule.
        /// </summary>
        private void SaveDataSchoolBonus(RulesSchoolBonusForRecalculation rule, int userId, int commissionPeriodId, int rangeId)
        {
            // This history row is what later calls to GetRulesSchoolBonusIdByUser count, so it is
            // written before the commission update.
            InsertHistorySchoolBonus history = new InsertHistorySchoolBonus()
            {
                Amount = rule.Amount,
                CommissionPeriodId = commissionPeriodId,
                UserId = userId,
                RangeId = rangeId,
                RulesSchoolBonusId = rule.RulesSchoolBonusId,
                CreationTime = DateTime.Now
            };
            _userCommissionDAL.InsertHistorySchoolBonus(history);

            UpdateSchoolBonusCommission updata = new UpdateSchoolBonusCommission()
            {
                UserId = userId,
                Amount = rule.Amount,
                CommissionPeriodId = commissionPeriodId
            };
            // Runs after the history insert; if it throws, the history row already exists for this
            // period.
            _userCommissionDAL.UpdateSchoolBonusCommission(updata);
        }

    }

}
