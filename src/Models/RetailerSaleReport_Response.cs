/*
 * Response shape for a retailer's sales report: a list of rows, each with a Date plus sale, win,
 * claim, commission, bonus and other point totals held as doubles.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    public class RetailerSaleReport_Response : ResponseBase
    {
        public List<RetailerSaleReport> datalist { get; set; }
        public class RetailerSaleReport
        {
            public System.DateTime Date { get; set; }
            public double SalePoint { get; set; }
            public double WinPoint { get; set; }
            public double ClaimPoint { get; set; }
            public double EndsPoint { get; set; }
            public double Commi { get; set; }
            public double NTP { get; set; }
            public double BONUS { get; set; }
            public double ClaimCommi { get; set; }
        }
    }
}
