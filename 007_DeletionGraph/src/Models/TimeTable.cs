/*
 * Carries a custodian's and evidence item's file counts, dates and nullable sizes as lists, plus
 * the earliest and latest dates.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace DeletionGraph.Models
{
    public class TimeTable
    {

        public string Custodian { get; set; }
        public string Evidence { get;  set; }
        public List<int> FileCount { get; set; }
        [DisplayFormat(DataFormatString = "{0:d}")] 
        public List<DateTime> Date { get; set; }
        public List<Double?> SizeCount { get; set; }
        /// <summary>
        /// The "{0:d}" format shows MaxDate and MinDate as short dates with no time part in MVC
        /// display templates.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:d}")]
        public DateTime MaxDate { get; set; }
        [DisplayFormat(DataFormatString = "{0:d}")]
        public DateTime MinDate { get; set; }
        public string Custodian_name { get; set; }
    }
}
