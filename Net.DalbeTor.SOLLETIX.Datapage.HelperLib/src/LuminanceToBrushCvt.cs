using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// ConverterClass used for Binding 
    /// </summary>
    public class LuminanceToBrushCvt : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converting Method that will convert the required values and will return the required Object.
        /// </summary>
        /// <param name="o">Input Object that will be converted.</param>
        /// <param name="type">Type of the Object that will be returned back after conversion</param>
        /// <param name="parameter">Some Parameters to be set conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns the Converted Object.</returns>
        object IValueConverter.Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if (o == null) return null;

            double lum = (double)o;
            return lum < 0.5 ? Brushes.White : Brushes.Black;
        }

        /// <summary>
        /// Convert Back method that will convert object to its Back Form
        /// </summary>
        /// <param name="o">Object Whose Back Equivalence to be found.</param>
        /// <param name="type">Type of the Object whose Back Equivalence to be found.</param>
        /// <param name="parameter">Some Parameters to be set for Back Conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns The Back Converted Object.</returns>
        object IValueConverter.ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// ConverterClass used for Binding 
    /// </summary>
    public class BoolToBrushCvt : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converting Method that will convert the required values and will return the required Object.
        /// </summary>
        /// <param name="o">Input Object that will be converted.</param>
        /// <param name="type">Type of the Object that will be returned back after conversion</param>
        /// <param name="parameter">Some Parameters to be set conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns the Converted Object.</returns>
        object IValueConverter.Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            bool state = (bool)o;
            return state ? Brushes.White : Brushes.Black;
        }

        /// <summary>
        /// Convert Back method that will convert object to its Back Form
        /// </summary>
        /// <param name="o">Object Whose Back Equivalence to be found.</param>
        /// <param name="type">Type of the Object whose Back Equivalence to be found.</param>
        /// <param name="parameter">Some Parameters to be set for Back Conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns The Back Converted Object.</returns>
        object IValueConverter.ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion


    }

    /// <summary>
    /// ConverterClass used for Binding 
    /// </summary>
    public class StringToDoubleCvt : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converting Method that will convert the required values and will return the required Object.
        /// </summary>
        /// <param name="o">Input Object that will be converted.</param>
        /// <param name="type">Type of the Object that will be returned back after conversion</param>
        /// <param name="parameter">Some Parameters to be set conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns the Converted Object.</returns>
        object IValueConverter.Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if (o == null)
            {
                return null;
            }
            else
            {
                string val = (string)o;
                return double.Parse(val);
            }

        }

        /// <summary>
        /// Convert Back method that will convert object to its Back Form
        /// </summary>
        /// <param name="o">Object Whose Back Equivalence to be found.</param>
        /// <param name="type">Type of the Object whose Back Equivalence to be found.</param>
        /// <param name="parameter">Some Parameters to be set for Back Conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns The Back Converted Object.</returns>
        object IValueConverter.ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// ConverterClass used for Binding 
    /// </summary>
    public class StringToBrushCvt : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converting Method that will convert the required values and will return the required Object.
        /// </summary>
        /// <param name="o">Input Object that will be converted.</param>
        /// <param name="type">Type of the Object that will be returned back after conversion</param>
        /// <param name="parameter">Some Parameters to be set conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns the Converted Object.</returns>
        object IValueConverter.Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            if (o == null)
            {
                return null;
            }
            else
            {
                string val = (string)o;
                return new BrushConverter().ConvertFromString(val);
            }

        }

        /// <summary>
        /// Convert Back method that will convert object to its Back Form
        /// </summary>
        /// <param name="o">Object Whose Back Equivalence to be found.</param>
        /// <param name="type">Type of the Object whose Back Equivalence to be found.</param>
        /// <param name="parameter">Some Parameters to be set for Back Conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns The Back Converted Object.</returns>
        object IValueConverter.ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// ConverterClass used for Binding 
    /// </summary>
    public class DoubleToStringCvt : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converting Method that will convert the required values and will return the required Object.
        /// </summary>
        /// <param name="o">Input Object that will be converted.</param>
        /// <param name="type">Type of the Object that will be returned back after conversion</param>
        /// <param name="parameter">Some Parameters to be set conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns the Converted Object.</returns>
        object IValueConverter.Convert(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Format("{0:f2}", o);
        }

        /// <summary>
        /// Convert Back method that will convert object to its Back Form
        /// </summary>
        /// <param name="o">Object Whose Back Equivalence to be found.</param>
        /// <param name="type">Type of the Object whose Back Equivalence to be found.</param>
        /// <param name="parameter">Some Parameters to be set for Back Conversion</param>
        /// <param name="culture">Culture to be used for conversions</param>
        /// <returns>Returns The Back Converted Object.</returns>
        object IValueConverter.ConvertBack(object o, Type type, object parameter, System.Globalization.CultureInfo culture)
        {
            string strValue = (string)o;
            double retVal = double.Parse(strValue);
            return retVal;
        }

        #endregion
    }
   


}
