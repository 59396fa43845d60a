using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Class ToleranceColorZones
    /// </summary>
    public class ToleranceColorZones : DependencyObject, IColorSelector, INotifyPropertyChanged
    {
        /// <summary>
        /// DPReg appends this to MainKeyInReg after a backslash.
        /// </summary>
        private readonly string SubKey = "\\Option\\Tools";
        /// <summary>
        /// Prefix for every value name: ZoneNum, IsOnTolOpen and one colour per label text.
        /// </summary>
        private readonly string KeyNameTolColor = "ToleranceColors";

        public event PropertyChangedEventHandler PropertyChanged;
        private void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Created on the first read of Current, which is also when the registry is first read.
        /// </summary>
        private static ToleranceColorZones _current = null;
        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>The current.</value>
        public static ToleranceColorZones Current
        {
            get
            {
                if (_current == null)
                    _current = new ToleranceColorZones();
                return _current;
            }
        }

        private bool _isOnTolOpen = false;
        /// <summary>
        /// Gets or sets a value indicating whether tolerance zone is online of tolerance zone is open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if tolerance zone is online of tolerance zone is open; otherwise, <c>false</c>.
        /// </value>
        public bool IsOnTolOpen
        {
            get
            {
                return _isOnTolOpen;
            }
            set
            {
                // Only the labels are rebuilt. ColorZones keeps the brushes loaded under the
                // previous label set.
                _isOnTolOpen = value;
                CreateLabelString(_zoneNum, _labelLst);
            }
        }

        private List<string> _labelLst = new List<string>();
        /// <summary>
        /// Gets the label string list.
        /// </summary>
        /// <value>The label LST.</value>
        public List<string> LabelLst
        {
            get { return _labelLst; }
        }

        private int _zoneNum = 0;
        /// <summary>
        /// Gets or sets the tolerance zone number.
        /// </summary>
        /// <value>The zone num.</value>
        public int ZoneNum
        {
            get { return _zoneNum; }
            set
            {
                // Labels must be built before brushes, because CreateZoneBrush looks up colours by
                // label text.
                _zoneNum = value;
                CreateLabelString(_zoneNum, _labelLst);
                CreateZoneBrush();
            }
        }

        /// <summary>
        /// Creates the label string.
        /// </summary>
        /// <param name="numTolZone">The number tol zone.</param>
        /// <param name="tempStr">The temp STR.</param>
        private void CreateLabelString(int numTolZone, List<string> tempStr)
        {
            // Always ZoneNum + 2 labels: one below the bands, ZoneNum bands, one above. With 0
            // zones only the two outer labels are made and the loop never divides.
            tempStr.Clear();

            if (_isOnTolOpen == false)
            {
                string label = "Out of 100% of Negative Tolerance";
                tempStr.Add(label);

                for (int i = 0; i < numTolZone; i++)
                {
                    // Integer division: with 3 zones the bands read "0 - 33", "33 - 66" and "66 -
                    // 99".
                    label = (100 / numTolZone * i).ToString()
                            + " - " + (100 / numTolZone * (i + 1)).ToString() + "% of Tolerance";
                    tempStr.Add(label);
                }

                label = "Out of 100% of Positive Tolerance";
                tempStr.Add(label);
            }
            else
            {
                string label = "On 100% of Tolerance";
                tempStr.Add(label);

                for (int i = 0; i < numTolZone; i++)
                {
                    label = (100 / numTolZone * i).ToString()
                            + " - " + (100 / numTolZone * (i + 1)).ToString() + "% of Tolerance";
                    tempStr.Add(label);
                }

                label = "Out of 100% of Tolerance";
                tempStr.Add(label);
            }
        }

        private readonly ObservableCollection<Brush> _colorZones = new ObservableCollection<Brush>();
        /// <summary>
        /// Gets the color zones.
        /// </summary>
        /// <value>The color zones.</value>
        public ObservableCollection<Brush> ColorZones
        {
            get { return _colorZones; }
        }

        /// <summary>
        /// private constructor.
        /// </summary>
        private ToleranceColorZones()
        {
            _colorZones.Clear();
            // Stored through bool.ToString as "True" or "False", which bool.Parse reads back.
            object isOnOpenObj = DPReg.GetParamValue(SubKey, KeyNameTolColor + "IsOnTolOpen", "false");
            this.IsOnTolOpen = bool.Parse(isOnOpenObj.ToString());
            // The default is a boxed int. SetRegValue stores an int as a DWORD, which comes back
            // as an int, so the unbox cast holds.
            object obj = DPReg.GetParamValue(SubKey, KeyNameTolColor + "ZoneNum", 1);
            // ZoneNum goes last so that the brushes are read under the labels of the saved mode.
            this.ZoneNum = (int)obj;
        }

        /// <summary>
        /// Colors the zones collection changed.
        /// </summary>
        public void ColorZonesCollectionChanged()
        {
            SendPropertyChanged("ColorZones");
        }

        /// <summary>
        /// Creates the zone brush.
        /// </summary>
        private void CreateZoneBrush()
        {
            try
            {
                _colorZones.Clear();

                // Entry i pairs with _labelLst[i]. If a label's text changes, colours stored under
                // the old text are no longer read.
                for (int i = 0; i < ZoneNum + 2; i++)
                {
                    object obj = DPReg.GetRegValue(SubKey, KeyNameTolColor + _labelLst[i]);
                    if (obj != null)
                    {
                        // Stored colours are colour strings written by SaveParamsToReg, which
                        // ColorConverter parses back.
                        Color _color = (Color)ColorConverter.ConvertFromString(obj.ToString());
                        _colorZones.Add(new SolidColorBrush(_color));
                    }
                    else
                        _colorZones.Add(SelectBrush(null, i));
                }

                SendPropertyChanged("Colors");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
        }

        /// <summary>
        /// Default brushes of the tolerance zones.
        /// </summary>
        private static readonly List<Brush> DefaultBrushList = new List<Brush>() { Brushes.Blue, Brushes.Green, Brushes.IndianRed };

        /// <summary>
        /// Selects the brush.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public Brush SelectBrush(object item, int index)
        {
            if (item == null)
            {
                if (DefaultBrushList == null || DefaultBrushList.Count == 0)
                    return Brushes.Black;

                // Adding Count before the modulo wraps any index from -Count upward. With three
                // defaults, index 3 gives Blue again.
                return DefaultBrushList[(index + DefaultBrushList.Count) % DefaultBrushList.Count];
            }
            else
                return _colorZones[(index + _colorZones.Count) % _colorZones.Count];
        }

        /// <summary>
        /// Restores the colors.
        /// </summary>
        public void RestoreColors()
        {
            // Deletes the values under the current labels before the count changes to match the
            // defaults.
            for (int i = 0; i < ZoneNum + 2; i++)
            {
                DPReg.DeleteRegValue(SubKey, KeyNameTolColor + _labelLst[i]);
            }

            _colorZones.Clear();
            foreach (Brush item in DefaultBrushList)
            {
                _colorZones.Add(item);
            }
            // Three defaults give ZoneNum 1. The setter rebuilds the labels and reloads the
            // brushes, which now fall back to the defaults.
            ZoneNum = _colorZones.Count - 2;
            CreateLabelString(_zoneNum, _labelLst);
            SendPropertyChanged("ColorZones");
        }

        /// <summary>
        /// Saves the params to reg.
        /// </summary>
        public void SaveParamsToReg()
        {
            DPReg.SetRegValue(SubKey, KeyNameTolColor + "ZoneNum", this.ZoneNum);
            DPReg.SetRegValue(SubKey, KeyNameTolColor + "IsOnTolOpen", this._isOnTolOpen.ToString());

            for (int i = 0; i < _labelLst.Count; i++)
            {
                // RegistryKey.SetValue stores a Brush through ToString, so a SolidColorBrush is
                // saved as its "#AARRGGBB" text.
                DPReg.SetRegValue(SubKey, KeyNameTolColor + _labelLst[i], _colorZones[i]);
            }
        }

        /// <summary>
        /// Gets the color of the tolerance.
        /// </summary>
        /// <param name="deviation">The deviation.</param>
        /// <param name="upperTol">The upper tol.</param>
        /// <param name="lowerTol">The lower tol.</param>
        /// <returns></returns>
        public Brush GetToleranceColor(double deviation, double upperTol, double lowerTol)
        {
            // Slot order: 0 is below lowerTol, 1 to ZoneNum are the bands, and the last is above
            // upperTol.
            if (deviation > upperTol)   // out of upper tol
                return _colorZones[_colorZones.Count - 1];
            if (deviation < lowerTol)   // out of lower tol
                return _colorZones[0];

            double totalTol = upperTol - lowerTol;
            double deltaTol = totalTol / _zoneNum;
            double currTol = deviation - lowerTol;

            // When upperTol equals lowerTol, every in-range deviation takes the first band.
            if (Math.Abs(deltaTol) < 1e-7)
                return _colorZones[1];

            // Example: lowerTol -1, upperTol 1 and 2 zones give deltaTol 1. A deviation of 0.5
            // gives currTol 1.5, so index 2, the upper band.
            // A deviation on lowerTol gives 0 and takes the first band too.
            int index = Math.Max(1, (int)Math.Ceiling(currTol / deltaTol)); // the index of tolorance zones

            if (index < _colorZones.Count - 1)
                return _colorZones[index];

            // An index that would reach the above-tolerance slot falls back to the first band.
            return _colorZones[1];
        }
    }
}
