namespace Weiqi.Dialog
{
    /// <summary>
    /// 持ち時間関連の文字列を取り扱う
    /// </summary>

    public partial class TimeLimitSetControl : System.Windows.Controls.UserControl, MyLang.LangStrSpec
    {
        /// <summary>
        /// Writes every label and list entry of the time control from the given language table. The
        /// preset handlers pick entries by index, so the item order and counts in the XAML (15
        /// main-time entries, one per TimeSet.FreeTimeChoice, 5 overtime-second entries, 4
        /// period-count entries) must stay in step
        /// with the strings written here. Only the Content text changes; selections and indices are
        /// left as they are, so calling this again to switch language keeps the current choice.
        /// </summary>
        public void LangStrSet(MyLang.LangStr lang)
        {
            _time.Header = lang.TimeLimit_Title;

            _quick.Content = lang.TimeLimit_Quick;
            _normal.Content = lang.TimeLimit_Normal;
            _slow.Content = lang.TimeLimit_Slow;

            FreeTime.Content = lang.TimeLimit_FreeTime;
            TimeLimit_FreeTime_1.Content = lang.TimeLimit_FreeTime_1;
            TimeLimit_FreeTime_2.Content = lang.TimeLimit_FreeTime_2;
            TimeLimit_FreeTime_3.Content = lang.TimeLimit_FreeTime_3;
            TimeLimit_FreeTime_4.Content = lang.TimeLimit_FreeTime_4;
            TimeLimit_FreeTime_5.Content = lang.TimeLimit_FreeTime_5;
            TimeLimit_FreeTime_6.Content = lang.TimeLimit_FreeTime_6;
            TimeLimit_FreeTime_7.Content = lang.TimeLimit_FreeTime_7;
            TimeLimit_FreeTime_9.Content = lang.TimeLimit_FreeTime_9;
            TimeLimit_FreeTime_10.Content = lang.TimeLimit_FreeTime_10;
            TimeLimit_FreeTime_11.Content = lang.TimeLimit_FreeTime_11;
            TimeLimit_FreeTime_12.Content = lang.TimeLimit_FreeTime_12;
            TimeLimit_FreeTime_13.Content = lang.TimeLimit_FreeTime_13;
            TimeLimit_FreeTime_14.Content = lang.TimeLimit_FreeTime_14;
            TimeLimit_FreeTime_15.Content = lang.TimeLimit_FreeTime_15;
            TimeLimit_FreeTime_16.Content = lang.TimeLimit_FreeTime_16;

            Read_Sec.Content = lang.TimeLimit_Read_Sec;
            TimeLimit_Read_Sec_1.Content = lang.TimeLimit_Read_Sec_1;
            TimeLimit_Read_Sec_2.Content = lang.TimeLimit_Read_Sec_2;
            TimeLimit_Read_Sec_3.Content = lang.TimeLimit_Read_Sec_3;
            TimeLimit_Read_Sec_4.Content = lang.TimeLimit_Read_Sec_4;
            TimeLimit_Read_Sec_5.Content = lang.TimeLimit_Read_Sec_5;

            Read_Sec_Count.Content = lang.TimeLimit_Read_Sec_Count;
            TimeLimit_Read_Sec_Count_1.Content = lang.TimeLimit_Read_Sec_Count_1;
            TimeLimit_Read_Sec_Count_2.Content = lang.TimeLimit_Read_Sec_Count_2;
            TimeLimit_Read_Sec_Count_3.Content = lang.TimeLimit_Read_Sec_Count_3;
            TimeLimit_Read_Sec_Count_4.Content = lang.TimeLimit_Read_Sec_Count_4;
        }
    }
}
