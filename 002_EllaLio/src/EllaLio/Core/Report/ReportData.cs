/*
 * Holds one report as string tables: a header table, a data table whose columns after the unit
 * column are samples, and a list of plant-measure tables, all laid out as tag, label, unit, value.
 * The lookup methods scan rows for the first tag match and return an empty string when nothing
 * fits. The print methods turn rows into PrintMeasure objects, skipping blank tags and values that
 * start with the not-available marker. Before persisting, SerializationInit clears AlarmsVolatile
 * and RecFirst and SerializationPost restores them, so GetSnapPrintMeasures must not run between
 * the two calls.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Report
{
    public class ReportData
    {
        /// <summary>
        /// Column layout shared by every table: tag at 0, label at 1, unit at 2, and the first
        /// value at 3, which the code reaches as MU_COLUMN_INDEX + 1.
        /// </summary>
        public static readonly int TAG_COLUMN_INDEX = 0;
        public static readonly string TAG_GROUP_PLANT_MEASURE_INFO_BEGIN = "TAG_GROUP_", TAG_GROUP_PLANT_MEASURE_INFO_END = "_INFO",
            TAG_GROUP_SMOKE = "SMOKE", TAG_GROUP_AMBIENT_GAS = "AMBIENT_GAS", TAG_GROUP_IONIZATION = "IONIZATION",
            TAG_COLUMN_1 = "TAG_COLUMN_1", TAG_COLUMN_2 = "TAG_COLUMN_2", TAG_COLUMN_3 = "TAG_COLUMN_3", TAG_COLUMN_AVERAGE = "TAG_COLUMN_AVERAGE",
            TAG_AMBIENT_CO_ADE_RESULT = "TAG_AMBIENT_CO_ADE_RESULT", TAG_IONIZATION_I = "TAG_IONIZATION_I", TAG_POWERVALUE = "TAG_POWERVALUE";
        public static readonly int LABEL_COLUMN_INDEX = 1;
        public static readonly int MU_COLUMN_INDEX = 2;
        public static readonly int VALUE_COLUMN_INDEX = 3;
        /// <summary>
        /// In the data table, row 0 holds sample numbers, rows 1 and 2 the date and time, and
        /// measure rows start at row 3.
        /// </summary>
        public static readonly int DATA_DATE_ROW_INDEX = 1;
        public static readonly int DATA_TIME_ROW_INDEX = 2;
        public static readonly int HEADER_MODEL_ROW_INDEX = 1;
        public static readonly int HEADER_SERIAL_NUMBER_ROW_INDEX = 2;
        public static readonly int HEADER_CUSTOMER_PHONE_ROW_INDEX = 7;
        public static readonly int HEADER_BURNER_PHONE_ROW_INDEX = 12;
        public static readonly int HEADER_ROWS_TOTAL = 17;
        public static readonly int HEADER_NUMBER_ROW_INDEX = 0;
        public static readonly int DATA_NUMBER_ROW_INDEX = 0;

        private string[,] _headerMatrix;
        private string[,] _dataMatrix;
        private List<string[,]> _plantMeasures;
        private string _isoCodeComplete;
        private ConcurrentDictionary<string, bool> _alarmsVolatile;
        private MemorySlotLib _recFirst;
        
        
        /// <summary>
        /// AlarmsVolatile starts empty, so every measure reads as not alarmed until flags are
        /// added.
        /// </summary>
        public ReportData(string isoCodeComplete, MemorySlotLib recFirst)
        {
            IsoCodeComplete = isoCodeComplete;
            AlarmsVolatile = new ConcurrentDictionary<string, bool>();
            RecFirst = recFirst;
        }

        public string IsoCodeComplete
        {
            get => _isoCodeComplete;
            set => _isoCodeComplete = value;
        }

        public string[,] HeaderMatrix
        {
            get => _headerMatrix;
            set => _headerMatrix = value;
        }

        public string[,] DataMatrix
        {
            get => _dataMatrix;
            set => _dataMatrix = value;
        }

        /// <summary>
        /// Created on first read, so callers can add tables without a null check;
        /// GetValueOfPlantMeasures reads the field directly and does not create it.
        /// </summary>
        public List<string[,]> PlantMeasures => _plantMeasures ?? (_plantMeasures = new List<string[,]>());

        [Description("Note for AASW15: Do not serialize to database. Set to NULL before serializing")]
        public ConcurrentDictionary<string, bool> AlarmsVolatile
        {
            get => _alarmsVolatile;
            internal set => _alarmsVolatile = value;
        }

        [Description("Note for AASW15: Do not serialize to database. Set to NULL before serializing")]
        public MemorySlotLib RecFirst
        {
            get => _recFirst;
            set => _recFirst = value;
        }

        /// <summary>
        /// Clears both non-persisted fields; GetSnapPrintMeasures needs AlarmsVolatile again, so
        /// pair this with SerializationPost.
        /// </summary>
        public void SerializationInit()
        {
            AlarmsVolatile = null;
            RecFirst = null;
        }

        public void SerializationPost(ConcurrentDictionary<string, bool> alarmsVolatile, MemorySlotLib recfirst)
        {
            AlarmsVolatile = alarmsVolatile;
            RecFirst = recfirst;
        }


        /// <summary>
        /// Needs at least four columns. A matching row whose value is null or
        /// LangConsts.DEFAULT_VALUE is passed over and the scan goes on to later rows with the same
        /// tag, so a duplicate tag further down can supply the value.
        /// </summary>
        public string GetValueOfHeaderMatrix(string tag)
        {
            string value = "";
            if (!string.IsNullOrEmpty(tag) && _headerMatrix != null && _headerMatrix.GetLength(1) > MU_COLUMN_INDEX + 1)
            {
                for (int i = 0; i < _headerMatrix.GetLength(0); i++)
                {
                    if (string.IsNullOrEmpty(_headerMatrix[i, TAG_COLUMN_INDEX]))
                    {
                        continue;
                    }

                    if (_headerMatrix[i, TAG_COLUMN_INDEX].CompareTo(tag) == 0)
                    {
                        if (_headerMatrix[i, MU_COLUMN_INDEX + 1] != null
                            && _headerMatrix[i, MU_COLUMN_INDEX + 1].CompareTo(LangConsts.DEFAULT_VALUE) != 0)
                        {
                            value = _headerMatrix[i, MU_COLUMN_INDEX + 1];
                            break;
                        }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Returns the cell of the first row whose tag matches, in the column given by index; that
        /// cell may itself be null.
        /// </summary>
        public string GetValueOfDataMatrix(string tag, int index)
        {
            string value = "";
            if (!string.IsNullOrEmpty(tag) && _dataMatrix != null && _dataMatrix.GetLength(1) >= index)
            {
                for (int i = 0; i < _dataMatrix.GetLength(0); i++)
                {
                    if (string.IsNullOrEmpty(_dataMatrix[i, TAG_COLUMN_INDEX]))
                    {
                        continue;
                    }

                    if (_dataMatrix[i, TAG_COLUMN_INDEX].CompareTo(tag) == 0)
                    {
                        value = _dataMatrix[i, index];
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Tables are searched in list order and the first match wins, even when its value is null
        /// or empty; tables with fewer than four columns are skipped.
        /// </summary>
        public string GetValueOfPlantMeasures(string tag)
        {
            string value = "";
            var found = false;
            if (!string.IsNullOrEmpty(tag) && _plantMeasures != null)
            {
                foreach (var plantMeasure in _plantMeasures)
                {
                    if (plantMeasure.GetLength(1) > MU_COLUMN_INDEX + 1)
                    {
                        for (int i = 0; i < plantMeasure.GetLength(0); i++)
                        {
                            if (plantMeasure[i, TAG_COLUMN_INDEX] != null &&
                                plantMeasure[i, TAG_COLUMN_INDEX].CompareTo(tag) == 0)
                            {
                                value = plantMeasure[i, MU_COLUMN_INDEX + 1];
                                found = true;
                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Every column after the unit column is one sample, so a table with 6 columns gives 6 - 2
        /// - 1 = 3 samples.
        /// </summary>
        public int GetSamplesCount()
        {
            if (_dataMatrix != null && _dataMatrix.GetLength(1) > MU_COLUMN_INDEX + 1)
            {
                return _dataMatrix.GetLength(1) - MU_COLUMN_INDEX - 1;
            }

            return 0;
        }

        /// <summary>
        /// Counts all rows, including the sample-number, date and time rows.
        /// </summary>
        public int GetMeasuresCount()
        {
            if (_dataMatrix != null && _dataMatrix.GetLength(0) > 0)
            {
                return _dataMatrix.GetLength(0);
            }

            return 0;
        }

        /// <summary>
        /// Checks only the table's size, at least four columns and more than
        /// HEADER_SERIAL_NUMBER_ROW_INDEX rows, not whether the model or serial cells hold text.
        /// </summary>
        public bool HasModelAndSerialNumber()
        {
            if (_headerMatrix != null && _headerMatrix.GetLength(1) > MU_COLUMN_INDEX + 1 &&
                _headerMatrix.GetLength(0) > HEADER_SERIAL_NUMBER_ROW_INDEX)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A value counts as invalid when it begins with LangConsts.NA_VALUE.
        /// </summary>
        public bool IsValid(string description)
        {
            return !description.StartsWith(LangConsts.NA_VALUE);
        }


        /// <summary>
        /// Reads only the first sample column, keyed by tag.
        /// </summary>
        public Dictionary<string, PrintMeasure> GetSnapPrintMeasures()
        {
            Dictionary<string, PrintMeasure> resultSnap = new Dictionary<string, PrintMeasure>();


            if (GetSamplesCount() > 0)
            {
                // Starts after the time row so the number, date and time rows never become
                // measures.
                for (int i = DATA_TIME_ROW_INDEX + 1; i < _dataMatrix.GetLength(0); i++)
                {
                    if (string.IsNullOrWhiteSpace(_dataMatrix[i, TAG_COLUMN_INDEX]))
                    {
                        continue;
                    }


                    if (!IsValid(_dataMatrix[i, MU_COLUMN_INDEX + 1]))
                    {
                        continue;
                    }

                    // When a tag repeats, the first row is kept and later rows are dropped.
                    if (resultSnap.ContainsKey(_dataMatrix[i, TAG_COLUMN_INDEX]))
                    {
                        continue;
                    }

                    string key = _dataMatrix[i, TAG_COLUMN_INDEX];
                    // A tag missing from AlarmsVolatile leaves alarmed false.
                    AlarmsVolatile.TryGetValue(key, out
                        bool alarmed);
                        
                        resultSnap.Add(key, new PrintMeasure()
                    {
                        Name = _dataMatrix[i, TAG_COLUMN_INDEX],
                        Description = _dataMatrix[i, LABEL_COLUMN_INDEX],
                        Unit = _dataMatrix[i, MU_COLUMN_INDEX],
                        Value = _dataMatrix[i, MU_COLUMN_INDEX + 1],
                        Alarmed = alarmed
                    });
                }
            }

            return resultSnap;
        }


        /// <summary>
        /// Only the first column whose row-0 cell equals the argument by string equality is used.
        /// If none matches or the data table is null, no data rows are added, because the
        /// null-lifted comparison in the loop test is false.
        /// </summary>
        public List<PrintMeasure> GetValidPrintMeasuresForSampleNumber(string sampleNumberOrAVG)
        {
            List<PrintMeasure> resultSnap = new List<PrintMeasure>();

            for (int s = MU_COLUMN_INDEX + 1; s < _dataMatrix?.GetLength(1); s++)
            {
                if (_dataMatrix[0, s] == sampleNumberOrAVG)
                {
                    for (int i = DATA_TIME_ROW_INDEX + 1; i < _dataMatrix.GetLength(0); i++)
                    {
                        if (string.IsNullOrWhiteSpace(_dataMatrix[i, TAG_COLUMN_INDEX]))
                        {
                            continue;
                        }

                        if (!IsValid(_dataMatrix[i, s]))
                        {
                            continue;
                        }

                        // Unlike GetSnapPrintMeasures, repeated tags are all added here and no
                        // alarm flag is set.
                        resultSnap.Add(new PrintMeasure()
                        {
                            Name = _dataMatrix[i, TAG_COLUMN_INDEX],
                            Description = _dataMatrix[i, LABEL_COLUMN_INDEX],
                            Unit = _dataMatrix[i, MU_COLUMN_INDEX],
                            Value = _dataMatrix[i, s]
                        });
                    }

                    break;
                }
            }

            // Plant measures are appended whatever sample was asked for. Here validity is checked
            // on the label, not the value, and the value only has to be non-blank.
            foreach (var plant in PlantMeasures)
            {
                for (int r = 0; r < plant.GetLength(0); r++)
                {
                    if (!string.IsNullOrWhiteSpace(plant[r, LABEL_COLUMN_INDEX]) && IsValid(plant[r,LABEL_COLUMN_INDEX]) && !string.IsNullOrWhiteSpace(plant[r, MU_COLUMN_INDEX + 1]))
                    {
                        resultSnap.Add(new PrintMeasure()
                        {
                            Name = plant[r, TAG_COLUMN_INDEX],
                            Description = plant[r, LABEL_COLUMN_INDEX],
                            Unit = plant[r, MU_COLUMN_INDEX],
                            Value = plant[r, MU_COLUMN_INDEX + 1]
                        });
                    }

                }
            }

            return resultSnap;
        }
    }
}
