/*
 * Rebuilds, lists and exports per-user travel points for a travel-points period. A recalculation
 * first clears the period's stored points and then applies each purchase record returned for that
 * period. Up to ten of these updates run concurrently, so the travel-points DAL must tolerate
 * parallel calls. Listing uses the usual count-over-size page arithmetic, and the report writes
 * the period's rows to a timestamped spreadsheet and returns its file name.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welmetro.Domain
{
    public class TravelPointsManager
    {
        private readonly ITravelPointsDAL _travelPointsDAL;
        private readonly IPurchaseDAL _purchaseDAL;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="travelPointsDAL"></param>
        public TravelPointsManager(ITravelPointsDAL travelPointsDAL, IPurchaseDAL purchaseDAL)
        {
            _travelPointsDAL = travelPointsDAL;
            _purchaseDAL = purchaseDAL;
        }

        /// <summary>
        /// Recalculation travel points
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool RecalculationTravelPoints(RequestTravelPointsPeriodId request)
        {
            // Any exception from the clearing step or from the loop makes the method return false.
            // Parallel.ForEach surfaces worker failures as an AggregateException, which is caught
            // here.
            try
            {
                // Clearing finishes before any update starts. If a later update fails, the cleared
                // period is not restored and stays partly rebuilt.
                _travelPointsDAL.CleanTravelPointsByTravelPointsPeriodId(request.TravelPointsPeriodId);
                
                // Each purchase record is handled independently with at most 10 running at once.
                // No ordering among records is guaranteed.
                Parallel.ForEach(_purchaseDAL.GetPurchasesForTravelPoints(request.TravelPointsPeriodId), new ParallelOptions { MaxDegreeOfParallelism = 10} ,group =>
                {
                    UpdateTravelPoints(group, request.TravelPointsPeriodId);
                });

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Update PV In TravelPoints
        /// </summary>
        /// <param name="dataOfPurchase"></param>
        /// <param name="travelPointsPeriodId"></param>
        private void UpdateTravelPoints(DataForRecalculationTravelPoints dataOfPurchase, int travelPointsPeriodId)
        {
            // Applies one purchase record's RealPoints to its user for the period.
            _travelPointsDAL.UpdateTravelPointsByPeriod(dataOfPurchase.UserId, dataOfPurchase.RealPoints, travelPointsPeriodId);
        }

        /// <summary>
        /// Get travel points for admin with pagination
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetTravelPointsPagination GetTravelPointsForAdmin(RequestTravelPointsForAdmin request)
        {
            // Total pages is the count divided by size, rounded up: 21 rows at size 10 gives 3
            // pages.
            double countTravelPoints = (double)_travelPointsDAL.GetCountTravelPointsForAdmin(request)/ (double)request.size;
            return new GetTravelPointsPagination
            {
                TotalPages = (int)Math.Ceiling(countTravelPoints),
                Page = request.number,
                Size = request.size,
                TravelPointsForAdmin = _travelPointsDAL.GetTravelPointsForAdmin(request)
            };

        }

        /// <summary>
        /// Get data for report travel points
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string GetReportTravelPoints(RequestTravelPointsPeriodId request)
        {
            List<TravelPointsForAdmin> data = _travelPointsDAL.GetReportTravelPoints(request.TravelPointsPeriodId);
           
           // Timestamped to the second; FileMode.Create below replaces any file of the same name.
           string fileName = "PuntosViaje_"+ DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";

            // The ReportTravelPoints folder must already exist under the current working
            // directory.
            string route = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "StaticFiles/ReportTravelPoints" )+"/"+fileName;

            NPOI.SS.UserModel.IWorkbook wb = new NPOI.XSSF.UserModel.XSSFWorkbook();

            NPOI.SS.UserModel.ISheet ws = wb.CreateSheet("Puntos Viaje");
            NPOI.SS.UserModel.IRow wsr = ws.CreateRow(0);

            // Columns follow GetProperties order. Header labels and widths are matched to them by
            // index, so the six entries in the maps below must line up with TravelPointsForAdmin's
            // properties.
            var properties = typeof(TravelPointsForAdmin).GetProperties();
            int numberOfColumns = properties.Length;

            NPOI.SS.UserModel.ICellStyle headerCellStyle = wb.CreateCellStyle();

            NPOI.SS.UserModel.IFont fontStyle = wb.CreateFont();
            fontStyle.IsBold = true;
            fontStyle.Color = NPOI.SS.UserModel.IndexedColors.White.Index;
            headerCellStyle.SetFont(fontStyle);
            headerCellStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey40Percent.Index;
            headerCellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

            #region Header

            for (int index = 0; index < numberOfColumns; index++)
            {
                NPOI.SS.UserModel.ICell cell = wsr.CreateCell(index);
                cell.SetCellValue(GetDisplayNameReport(index));
                cell.CellStyle = headerCellStyle;
                // Widths are in 1/256ths of a character, so SetWidthColumnReport's numbers are
                // character counts.
                ws.SetColumnWidth(index, SetWidthColumnReport(index) * 256);
            }

            #endregion

            #region Body

            for (int indexRow = 0; indexRow < data.Count; indexRow++)
            {
                NPOI.SS.UserModel.IRow rw = ws.CreateRow(indexRow + 1);

                for (int indexColumn = 0; indexColumn < numberOfColumns; indexColumn++)
                {
                    NPOI.SS.UserModel.ICell cell = rw.CreateCell(indexColumn);

                    var value = properties[indexColumn].GetValue(data[indexRow]);

                    // Only int and double values become numeric cells. Everything else is written
                    // as text, and null is written as empty.
                    if (value is int)
                    {
                        cell.SetCellValue((int)value);
                    }
                    else if (value is double)
                    {
                        cell.SetCellValue((double)value);
                    }
                    else
                    {
                        cell.SetCellValue(value?.ToString() ?? string.Empty);
                    }
                }
            }
            #endregion
            using (var fStream = new System.IO.FileStream(route, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                wb.Write(fStream);
            }

            return fileName;
        }

        /// <summary>
        /// Widths exist for indexes 0 to 5 only, and any other index throws KeyNotFoundException.
        /// </summary>
        private int SetWidthColumnReport(int i)
        {
            Dictionary<int, int> contectDictionary = new Dictionary<int, int>()
            {
                {0,10 },
                {1,35 },
                {2,35 },
                {3,13 },
                {4,15 },
                {5,30 }
            };
            return contectDictionary[i];
        }

        /// <summary>
        /// Labels for the same six indexes as the width map.
        /// </summary>
        private string GetDisplayNameReport(int i)
        {
            Dictionary<int, string> contectDictionary = new Dictionary<int, string>()
            {
                {0,"Usuario" },
                {1,"Nombres" },
                {2,"Apellidos" },
                {3,"Puntos" },
                {4,"Progreso" },
                {5,"Periodo" }
            };
            return contectDictionary[i];
        }

    }
}
