/*
 * Represents one bindable measure row for printing or display. The Value setter swaps any
 * over/under text for the idle text, and both Value and Alarmed raise PropertyChanged only on a
 * real change. Equality and hashing use Name alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Data.Models
{
    public class PrintMeasure : INotifyPropertyChanged
    {
        private string _value;
        private bool _alarmed;

        /// <summary> この measure が OverUnder かどうかを判別するのに利用しています。
        /// </summary>
        private static List<string> _overUnder = new List<string>(8)
            {
                LanguageManager.Instance[1000],
                LanguageManager.Instance[1001],
                LanguageManager.Instance[1002],
                LanguageManager.Instance[1003],
                LanguageManager.Instance[1004],
                LanguageManager.Instance[1005],
                LanguageManager.Instance[1006],
                LanguageManager.Instance[1007]
            };

        private static string _idleValue = LanguageManager.Instance[3237];

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public string Value {
            get => _value;
            set {
                // value がオーバーアンダーだったら待機中の値で置き換え
                if (_overUnder.Contains(value))
                    value = _idleValue;

                if (_value == value)
                    return;

                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
        public bool Alarmed {
            get => _alarmed;
            set {
                if (_alarmed == value)
                    return;

                _alarmed = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Alarmed)));
            }
        }
        public override bool Equals(object obj)
        {
            PrintMeasure obj2 = obj as PrintMeasure;
            // A null Name throws here. An object that is not a PrintMeasure compares against null
            // and gives false.
            return this.Name.Equals(obj2?.Name);
        }

        public override int GetHashCode()
        {
            // Hashes by Name only, to match Equals.
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return $"{this.Name}:{this.Value}{this.Unit}";
        }
    }
}
