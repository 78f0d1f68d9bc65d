/*
 * Holds the settings of a pivot: group-by and pivot-on fields with optional date parts and result
 * limits, chart type and orientation, sort choices, display toggles, page size, series switching,
 * object type and name. The enum and number settings are nullable, so an unset option can be told
 * apart from one set to an enum's first member, such as Bar or Ascending.
 */
using Relativity.Services.Field;

namespace Relativity.Services.PivotProfile
{
    public class PivotBase
    {
        public enum DateTimePartOption
        {
            Date,
            Year,
            Month,
            YearMonth
        }

        /// <summary>
        /// Used by both GroupByResultLimit and PivotOnResultLimit, each of which sits beside an
        /// int? limit-value property.
        /// </summary>
        public enum ResultLimitOption
        {
            All,
            Top,
            Bottom
        }

        public enum ChartTypeOption
        {
            Bar,
            Pie,
            Line,
            StackedBar,
            Table
        }

        public enum ChartOrientationOption
        {
            Horizontal,
            Vertical
        }

        public enum SortOnOption
        {
            GrandTotal,
            GroupByField
        }

        public enum SortOrderOption
        {
            Ascending,
            Descending
        }

        /// <summary>
        /// The constructor sets all six flags to false, the same value a bool has by default.
        /// </summary>
        public class ToggleOptions
        {
            public bool ShowBlankValues { get; set; }
            
            public bool ShowGrandTotal { get; set; }

            public bool ShowLegend { get; set; }

            public bool RotateLabels { get; set; }

            public bool StaggerLabels { get; set; }

            public bool ShowLabels { get; set; }

            public ToggleOptions()
            {
                this.ShowBlankValues = false;
				this.ShowGrandTotal = false;
				this.ShowLegend = false;
				this.RotateLabels = false;
				this.StaggerLabels = false;
                this.ShowLabels = false;
            }
        }

        /// <summary>
        /// Group-by and pivot-on settings come in matching sets: a field, a date part, a result
        /// limit and a limit value.
        /// </summary>
        public FieldRef GroupByField { get; set; }

        public DateTimePartOption? GroupByDateTimePart { get; set; }

        public FieldRef PivotOnField { get; set; }

        public DateTimePartOption? PivotOnDateTimePart { get; set; }

        public ResultLimitOption? GroupByResultLimit { get; set; }

        public int? GroupByResultLimitValue { get; set; }

        public ResultLimitOption? PivotOnResultLimit { get; set; }

        public int? PivotOnResultLimitValue { get; set; }

        public ChartTypeOption? ChartType { get; set; }

        public ChartOrientationOption? ChartOrientation { get; set; }

        public SortOnOption? SortOn { get; set; }

        public SortOrderOption? SortOrder { get; set; }

        /// <summary>
        /// PivotBase has no constructor that creates Toggles, so it is null until set.
        /// </summary>
        public ToggleOptions Toggles { get; set; }

        /// <summary>
        /// These two flags are internal, so code outside this assembly cannot see them; they are
        /// not nullable and start false.
        /// </summary>
        internal bool GroupByFieldIsDateField { get; set; }

        internal bool PivotOnFieldIsDateField { get; set; }

        public int? PageSize { get; set; }

        public bool? SwitchSeries { get; set; }
        
        /// <summary>
        /// ObjectTypeRef here resolves to the PivotProfile type in this namespace, not to the
        /// ObjectTypeReference base.
        /// </summary>
        public ObjectTypeRef ObjectType { get; set; }

        public string Name { get; set; }
    }
}
