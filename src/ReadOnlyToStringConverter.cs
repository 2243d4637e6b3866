/*
 * WPF value converter that maps an int flag to display text, "否" for 0 and "是" for any other
 * value. ConvertBack returns 0 only for "否" and 1 for every other string, null included.
 */
using System;
using System.Windows.Data;

namespace RenviNor.CommonService
{
    public class ReadOnlyToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int i = (int)value;
            switch (i)
            {
                case 0:
                    return "否";
                case 1:
                    return "是";
                default:
                    return "是";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string throws on this cast, while null passes through and
            // falls to the default case.
            string s = (string)value;
            switch (s)
            {
                case "否":
                    return 0;
                case "是":
                    return 1;
                default:
                    return 1;
            }
        }
    }
}
