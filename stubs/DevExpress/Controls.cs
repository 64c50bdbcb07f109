// Stand-in for the DevExpress editor enums and localizer (DevExpress is not served by any
// registry): the default localizer answers English captions.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum PictureSizeMode { Clip, Stretch, Zoom }

    public enum StringId
    {
        Apply, CalcButtonBackspace, CalcButtonC, CalcButtonCE, CalcButtonMC, CalcButtonMR,
        CalcButtonMS, CalcButtonMx, CalcButtonSqrt, Cancel, CheckChecked, CheckUnchecked,
        ColorTabCustom, ColorTabSystem, ColorTabWeb, DateEditClear, DateEditToday, FilterAddValueHint,
        FilterClauseAnyOf, FilterClauseBeginsWith, FilterClauseBetween, FilterClauseBetweenAnd,
        FilterClauseContains, FilterClauseDoesNotContain, FilterClauseDoesNotEqual,
        FilterClauseEndsWith, FilterClauseEquals, FilterClauseGreater, FilterClauseGreaterOrEqual,
        FilterClauseIsNotNull, FilterClauseIsNull, FilterClauseLess, FilterClauseLessOrEqual,
        FilterClauseLike, FilterClauseNoneOf, FilterClauseNotBetween, FilterClauseNotLike,
        FilterClauseValuesAreRequired, FilterCriteriaToStringFunctionIsOutlookIntervalBeyondThisYear,
        FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisMonth,
        FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisWeek,
        FilterCriteriaToStringFunctionIsOutlookIntervalEarlierThisYear,
        FilterCriteriaToStringFunctionIsOutlookIntervalLastWeek,
        FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisMonth,
        FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisWeek,
        FilterCriteriaToStringFunctionIsOutlookIntervalLaterThisYear,
        FilterCriteriaToStringFunctionIsOutlookIntervalNextWeek,
        FilterCriteriaToStringFunctionIsOutlookIntervalPriorThisYear,
        FilterCriteriaToStringFunctionIsOutlookIntervalToday,
        FilterCriteriaToStringFunctionIsOutlookIntervalTomorrow,
        FilterCriteriaToStringFunctionIsOutlookIntervalYesterday,
        FilterCriteriaToStringFunctionLocalDateTimeDayAfterTomorrow,
        FilterCriteriaToStringFunctionLocalDateTimeLastWeek,
        FilterCriteriaToStringFunctionLocalDateTimeNextMonth,
        FilterCriteriaToStringFunctionLocalDateTimeNextWeek,
        FilterCriteriaToStringFunctionLocalDateTimeNextYear,
        FilterCriteriaToStringFunctionLocalDateTimeNow,
        FilterCriteriaToStringFunctionLocalDateTimeThisMonth,
        FilterCriteriaToStringFunctionLocalDateTimeThisWeek,
        FilterCriteriaToStringFunctionLocalDateTimeThisYear,
        FilterCriteriaToStringFunctionLocalDateTimeToday,
        FilterCriteriaToStringFunctionLocalDateTimeTomorrow,
        FilterCriteriaToStringFunctionLocalDateTimeTwoWeeksAway,
        FilterCriteriaToStringFunctionLocalDateTimeYesterday, FilterEmptyEnter, FilterGroupAnd,
        FilterGroupNotAnd, FilterGroupNotOr, FilterGroupOr, FilterMenuClearAll, FilterMenuConditionAdd,
        FilterMenuGroupAdd, FilterMenuRowRemove, FilterOutlookDateText, FilterOutlookDateTimeFormatStr,
        FilterOutlookTimeFormatStr, FilterShowAll, FilterToolTipElementAdd, FilterToolTipKeysAdd,
        FilterToolTipKeysRemove, FilterToolTipNodeAdd, FilterToolTipNodeRemove, FilterToolTipValueType,
        OK, TextEditMenuCopy, TextEditMenuCut, TextEditMenuDelete, TextEditMenuPaste,
        TextEditMenuSelectAll, TextEditMenuUndo, XtraMessageBoxAbortButtonText,
        XtraMessageBoxCancelButtonText, XtraMessageBoxIgnoreButtonText, XtraMessageBoxNoButtonText,
        XtraMessageBoxOkButtonText, XtraMessageBoxRetryButtonText, XtraMessageBoxYesButtonText
    }

    public class Localizer
    {
        private static Localizer ms_Active = new Localizer();

        /// <summary>
        /// The localizer every editor asks; null brings back the English default.
        /// </summary>
        public static Localizer Active
        {
            get { return ms_Active; }
            set { ms_Active = value ?? new Localizer(); }
        }

        public virtual string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.OK:
                case StringId.XtraMessageBoxOkButtonText:
                    return "OK";
                case StringId.Cancel:
                case StringId.XtraMessageBoxCancelButtonText:
                    return "Cancel";
                case StringId.XtraMessageBoxAbortButtonText:
                    return "Abort";
                case StringId.XtraMessageBoxIgnoreButtonText:
                    return "Ignore";
                case StringId.XtraMessageBoxNoButtonText:
                    return "No";
                case StringId.XtraMessageBoxRetryButtonText:
                    return "Retry";
                case StringId.XtraMessageBoxYesButtonText:
                    return "Yes";
                // Ids other than the OK, Cancel and message box button captions give the enum
                // member's name here (DateEditToday gives "DateEditToday"), while DevExpress's
                // default localizer answers an English caption for each id.
                default:
                    return id.ToString();
            }
        }
    }
}
