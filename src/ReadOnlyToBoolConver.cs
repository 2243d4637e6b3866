/*
 * WPF value converter that maps an int flag to a bool. Forward, 0 becomes false and any other
 * value true; back, false gives 0 and true or null gives 1.
 */
using System;
using System.Windows.Data;

namespace RenviNor.CommonService
{
    public class ReadOnlyToBoolConver : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed int; null or any other boxed type throws on this cast.
            int i = (int)value;
            switch (i)
            {
                case 0:
                    return false;
                case 1:
                    return true;
                default:
                    return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? i = (bool?)value;
            switch (i)
            {
                case false:
                    return 0;
                case true:
                    return 1;
                default:
                    return 1;
            }
        }
    }
}
