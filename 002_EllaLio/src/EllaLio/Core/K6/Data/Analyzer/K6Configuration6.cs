/*
 * Wraps one parsed configuration record holding an analysis list and a report list of byte codes,
 * and builds the translated option lists from which those codes are picked. The byte-array
 * constructor parses the record with FromRawByte and then compacts both lists, moving codes below
 * a per-list limit to the front and padding the rest with 0xFF. Copy and ToRawByte go through that
 * same raw form. The static AnalysisListTrans and ReportsListTrans build one EnumTrans entry per
 * enum value, relabel some entries through a helper and, on request, filter them lazily with
 * checks that read the shared AnalyzerDataProvider.AnalyzerData state.
 */
using System.Collections.Generic;
using System.Linq;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K6.Report;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Every read and write of configuration data goes through the one parsed record field.
    /// ToRawByte serializes that field, so its output includes changes made through the list
    /// setters as well as the compaction done at construction.
    /// </summary>
    [System.Serializable]
    public class K6Configuration6 : Configuration6, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Parsed record and the only instance state. The list getters hand out arrays stored
        /// inside it, the setters and the check methods replace those arrays, and ToRawByte
        /// serializes it back to bytes.
        /// </summary>
        private K6DataStructs.CONFIGURATION_6 _dataStructsConfiguration6;

        /// <summary>
        /// The parse must come first, because the two check calls rewrite the arrays that the parse
        /// produced. After construction, each list holds its accepted codes first and 0xFF padding
        /// after them.
        /// </summary>
        public K6Configuration6(byte[] rawData)
        {
            _dataStructsConfiguration6 = FromRawByte<K6DataStructs.CONFIGURATION_6>(rawData);
            // The two checks are independent: each reads and replaces only its own list, so their
            // order does not change the result.
            CheckListAnalysis();
            CheckListReport();
        }

        /// <summary>
        /// Deserialization path: reads a byte array stored under "RecordData" and parses it. The
        /// lists are kept exactly as stored, and the compaction that the byte-array constructor
        /// applies is not run here.
        /// </summary>
        public K6Configuration6(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
        {
            // The cast requires that the value stored under this key is a byte array.
            byte[] data = (byte[]) info.GetValue("RecordData", typeof(byte[]));
            _dataStructsConfiguration6 = FromRawByte<K6DataStructs.CONFIGURATION_6>(data);
        }


        /// <summary>
        /// The getter returns the array held in the record itself, not a copy, so writing into the
        /// returned array changes this object and what ToRawByte later emits.
        /// </summary>
        public override byte[] AnalysisList
        {
            get { return _dataStructsConfiguration6.analysis_list; }
            // A null value is ignored and the current list stays. Any other value is copied into a
            // fresh array of the same length, so later changes to the caller's array do not reach
            // this object. No code-range check or compaction runs here, unlike in the byte-array
            // constructor.
            set
            {
                if (value != null)
                {
                    var data = value;
                    // Count() on an array gives its length. The stored list takes the incoming
                    // size whatever the old length was: a 5-byte value leaves a 5-entry list.
                    _dataStructsConfiguration6.analysis_list = new byte[data.Count()];
                    System.Array.Copy(data, _dataStructsConfiguration6.analysis_list, data.Count());
                }
            }
        }

        /// <summary>
        /// Behaves like AnalysisList for the report list. The getter exposes the stored array
        /// itself, and the setter ignores null and otherwise stores a same-length copy without
        /// filtering codes.
        /// </summary>
        public override byte[] ReportList
        {
            get { return _dataStructsConfiguration6.report_list; }
            set
            {
                if (value != null)
                {
                    var data = value;
                    // The new array is sized to the incoming data, as in the AnalysisList setter,
                    // so the stored report list can change length through this setter.
                    _dataStructsConfiguration6.report_list = new byte[data.Count()];
                    System.Array.Copy(data, _dataStructsConfiguration6.report_list, data.Count());
                }
            }
        }


        /// <summary>
        /// Makes an independent copy by serializing to bytes and parsing again through the
        /// byte-array constructor. The copy therefore shares no arrays with this object, and its
        /// lists are compacted again. For example, analysis codes 60 and 3 set through the setter
        /// come back in the copy as 3 followed by 0xFF.
        /// </summary>
        public override Configuration6 Copy()
        {
            return new K6Configuration6(ToRawByte());
        }


        /// <summary>
        /// Serializes the current record with the ToRawByte overload that takes the record. Both
        /// Copy and the inherited GetObjectData depend on this output.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return ToRawByte(_dataStructsConfiguration6);
        }

        /// <summary>
        /// Compacts the analysis list. Codes below 51 keep their relative order and move to the
        /// front, codes of 51 or more are dropped, and the freed tail is filled with 0xFF, so the
        /// length never changes. Example: {3, 60, 7, 0xFF} becomes {3, 7, 0xFF, 0xFF}. A null list
        /// is left null, and an empty list stays empty because neither loop runs.
        /// </summary>
        private void CheckListAnalysis()
        {
            if (_dataStructsConfiguration6.analysis_list != null)
            {
                // tmp keeps the original values readable after the field is pointed at a new
                // array. An array obtained earlier from the getter is therefore no longer the
                // stored list once this runs.
                var tmp = new byte[_dataStructsConfiguration6.analysis_list.Length];
                System.Array.Copy(_dataStructsConfiguration6.analysis_list, tmp,
                    _dataStructsConfiguration6.analysis_list.Length);
                // The new array starts zero-filled. Every slot is then written, either with a kept
                // code or with 0xFF padding, so no leftover zero remains.
                _dataStructsConfiguration6.analysis_list = new byte[tmp.Length];

                // i counts kept codes and is the next write position. It never gets ahead of the
                // read position in tmp, so the kept codes always fit in the same length.
                int i = 0;
                foreach (var t in tmp)
                {
                    // 0xFF (255) is also at or above the limit, so existing padding is dropped
                    // here and written again at the end. Padding that sat between codes therefore
                    // moves behind them. Example: 50 is kept and 51 is dropped.
                    if (t >= 51)
                        continue;


                    _dataStructsConfiguration6.analysis_list[i] = t;
                    i++;
                }

                // Starts from the first unused slot. If every code was kept, i already equals the
                // length and no padding is written.
                for (; i < _dataStructsConfiguration6.analysis_list.Length; i++)
                {
                    _dataStructsConfiguration6.analysis_list[i] = (byte) 0xFF;
                }
            }
        }

        /// <summary>
        /// Same compaction as CheckListAnalysis, applied to the report list with a limit of 58.
        /// Example: {10, 58, 57, 2} becomes {10, 57, 2, 0xFF}. A null list is left untouched.
        /// </summary>
        private void CheckListReport()
        {
            if (_dataStructsConfiguration6.report_list != null)
            {
                // Snapshot of the old values, needed for the same reason as in CheckListAnalysis:
                // the field is about to point at a new array.
                var tmp = new byte[_dataStructsConfiguration6.report_list.Length];
                System.Array.Copy(_dataStructsConfiguration6.report_list, tmp,
                    _dataStructsConfiguration6.report_list.Length);
                _dataStructsConfiguration6.report_list = new byte[tmp.Length];

                int i = 0;
                foreach (var t in tmp)
                {
                    // Report codes up to 57 are kept, so codes 51 to 57 survive in the report list
                    // even though the analysis list drops them.
                    if (t >= 58)
                        continue;


                    _dataStructsConfiguration6.report_list[i] = t;
                    i++;
                }

                // Pads every slot after the last kept code with 0xFF, so the list keeps its
                // original length.
                for (; i < _dataStructsConfiguration6.report_list.Length; i++)
                {
                    _dataStructsConfiguration6.report_list[i] = (byte) 0xFF;
                }
            }
        }

        /// <summary>
        /// Builds the selectable analysis entries in the order of the Add calls. Each EnumTrans
        /// pairs an ANALYSIS_LIST_ENUM value with a translation, and TransAnalysisList may extend
        /// or replace that text before the entry is stored. All translations and label lookups run
        /// during this call for every entry, including entries the filter later removes. rsm is
        /// dereferenced for the gas, NOx and ppm entries, so it must not be null. With onlyValid
        /// false, the full list is returned, including the EMPTY, MAX and DUMMY entries.
        /// </summary>
        public static IEnumerable<object> AnalysisListTrans(K6ReportStringsManager rsm,
            Configuration5 cfg5, List<Sensor> sensors, bool onlyValid)
        {
            // Typed as object so the list fits the IEnumerable<object> return type. Every element
            // is still an EnumTrans<ANALYSIS_LIST_ENUM>, which the filter casts back.
            var trankeys = new List<object>();

            // EMPTY comes first and shares its translation key with MAX and DUMMY at the end.
            // TransAnalysisList leaves all three unchanged, and CheckAnalysisList rejects all
            // three.
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EMPTY,
                Trans = LanguageManager.Instance.GetTranslation("400300")
            }, rsm, cfg5, sensors));
            // The entries from GasO2 to dT keep their plain translation, because TransAnalysisList
            // has no case for them. The onlyValid filter always accepts them.
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2,
                Trans = LanguageManager.Instance.GetTranslation("400329")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2,
                Trans = LanguageManager.Instance.GetTranslation("400330")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda,
                Trans = LanguageManager.Instance.GetTranslation("400331")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir,
                Trans = LanguageManager.Instance.GetTranslation("400332")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue,
                    Trans = LanguageManager.Instance.GetTranslation("400333")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair,
                    Trans = LanguageManager.Instance.GetTranslation("400334")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT,
                    Trans = LanguageManager.Instance.GetTranslation("400335")
                }, rsm, cfg5, sensors));
            // Qs, Es, Ec and Et get a suffix in TransAnalysisList. Their final text is this
            // translation, a space, a second translation and a closing parenthesis.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs,
                    Trans = LanguageManager.Instance.GetTranslation("400336")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es,
                    Trans = LanguageManager.Instance.GetTranslation("400337")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec,
                    Trans = LanguageManager.Instance.GetTranslation("400338")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et,
                    Trans = LanguageManager.Instance.GetTranslation("400339")
                }, rsm, cfg5, sensors));
            // The five HHV entries, Qs_HHV to Et_HHV, get a different suffix translation from the
            // plain Qs to Et group, appended in the same way.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400345")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400341")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400344")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400340")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400342")
                }, rsm, cfg5, sensors));
            // For the entries from Gas1 to Gas6, TransAnalysisList replaces the translation set
            // here with rsm.GetLabel, so this key never reaches the result. Each of these entries
            // also passes the filter only while its own sensor slot is enabled.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1,
                    Trans = LanguageManager.Instance.GetTranslation("400301")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2,
                    Trans = LanguageManager.Instance.GetTranslation("400302")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3,
                    Trans = LanguageManager.Instance.GetTranslation("400303")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4,
                    Trans = LanguageManager.Instance.GetTranslation("400304")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5,
                    Trans = LanguageManager.Instance.GetTranslation("400305")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6,
                    Trans = LanguageManager.Instance.GetTranslation("400306")
                }, rsm, cfg5, sensors));
            // NOx is relabelled through rsm like the gases. For filtering it follows
            // K6Configuration5.GASNOx_INDEX rather than one of the Configuration5 gas indexes.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx,
                    Trans = LanguageManager.Instance.GetTranslation("400307")
                }, rsm, cfg5, sensors));
            // The RefO2 entries are relabelled by rsm like their plain gases and filtered by the
            // same sensor slot. For example, Gas3RefO2 stays only while GAS3_INDEX is enabled.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400309")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400310")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400311")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400312")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400313")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400314")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400315")
                }, rsm, cfg5, sensors));
            // Draft, PI, COAUTO, COAUTORefO2, P and CO_EXT keep the translations given here
            // unchanged, and they always pass the onlyValid filter.
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft,
                    Trans = LanguageManager.Instance.GetTranslation("400316")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI,
                    Trans = LanguageManager.Instance.GetTranslation("400317")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO,
                Trans = LanguageManager.Instance.GetTranslation("400318")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2,
                Trans = LanguageManager.Instance.GetTranslation("400317")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P,
                Trans = LanguageManager.Instance.GetTranslation("400349")
            }, rsm, cfg5, sensors));

            // The whole ppm group, from NOx_ppm to Gas6RefO2_ppm, gets its text from rsm.GetLabel,
            // so the keys given here are replaced. Several of those keys are repeated.
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400355")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400358")
                }, rsm, cfg5, sensors));
            // CO_EXT sits between the NOx ppm entries and the gas ppm entries in this order. It
            // keeps its own translation and is always accepted by the filter.
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT,
                Trans = LanguageManager.Instance.GetTranslation("400348")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400350")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400351")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400352")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400353")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400353")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400354")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400356")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400357")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400357")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400357")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransAnalysisList(
                new EnumTrans<ANALYSIS_LIST_ENUM>()
                {
                    Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400357")
                }, rsm, cfg5, sensors));

            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400357")
            }, rsm, cfg5, sensors));

            // MAX and DUMMY close the list. CheckAnalysisList has no case for either, so onlyValid
            // removes them.
            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX,
                Trans = LanguageManager.Instance.GetTranslation("400300")
            }, rsm, cfg5, sensors));

            trankeys.Add(TransAnalysisList(new EnumTrans<ANALYSIS_LIST_ENUM>()
            {
                Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY,
                Trans = LanguageManager.Instance.GetTranslation("400300")
            }, rsm, cfg5, sensors));

            // Where is lazy: the cast and the CheckAnalysisList sensor checks run each time the
            // result is enumerated. The entries kept therefore follow the AnalyzerData state at
            // enumeration time, not at the time of this call.
            if (onlyValid)
            {
                return trankeys.Where(cf =>
                {
                    // The cast cannot fail, because every element added above is an
                    // EnumTrans<ANALYSIS_LIST_ENUM>.
                    var tmpEnum = ((EnumTrans<ANALYSIS_LIST_ENUM>) cf).Enum;
                    return K6Configuration6.CheckAnalysisList(tmpEnum);
                });
            }

            return trankeys;
        }


        /// <summary>
        /// Report-list counterpart of AnalysisListTrans. It uses the same build-then-filter flow
        /// with REPORT_LIST_ENUM entries, TransReportList for labels and CheckReportList as the
        /// filter. cfg2 is used only by the filter, for the Pitot entry. It may be null, in which
        /// case Pitot is dropped when onlyValid is true. Every translation and rsm lookup still
        /// runs eagerly here.
        /// </summary>
        public static IEnumerable<object> ReportsListTrans(K6ReportStringsManager rsm,
            Configuration02 cfg2,
            Configuration5 cfg5, List<Sensor> sensors, bool onlyValid)
        {
            // Typed as object to fit the return type. Every element is an
            // EnumTrans<REPORT_LIST_ENUM>, which the filter casts back.
            var trankeys = new List<object>();
            // EMPTY first and MAX and DUMMY last, as in the analysis list. In between, the report
            // list adds Smoke, COmax, Tflow, Pgas, Pitot, ThermalPower and I_ion, which the
            // analysis list does not have.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Empty,
                Trans = LanguageManager.Instance.GetTranslation("400213")
            }, rsm, cfg5, sensors));
            // The entries from GasO2 to dT are not changed by TransReportList and are always
            // accepted by CheckReportList.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_GasO2,
                Trans = LanguageManager.Instance.GetTranslation("400237")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_GasCO2,
                Trans = LanguageManager.Instance.GetTranslation("400238")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Lambda,
                Trans = LanguageManager.Instance.GetTranslation("400239")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_ExcAir,
                Trans = LanguageManager.Instance.GetTranslation("400241")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflue,
                    Trans = LanguageManager.Instance.GetTranslation("400242")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Tair,
                    Trans = LanguageManager.Instance.GetTranslation("400243")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_dT,
                    Trans = LanguageManager.Instance.GetTranslation("400244")
                }, rsm, cfg5, sensors));
            // Qs, Es, Ec and Et get a suffix translation and a closing parenthesis appended in
            // TransReportList.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs,
                    Trans = LanguageManager.Instance.GetTranslation("400245")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Es,
                    Trans = LanguageManager.Instance.GetTranslation("400246")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec,
                    Trans = LanguageManager.Instance.GetTranslation("400247")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Et,
                    Trans = LanguageManager.Instance.GetTranslation("400248")
                }, rsm, cfg5, sensors));
            // The HHV entries get a second suffix translation, different from the one used for
            // plain Qs to Et.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400257")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400250")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Es_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400254")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400249")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Et_HHV,
                    Trans = LanguageManager.Instance.GetTranslation("400253")
                }, rsm, cfg5, sensors));
            // For Gas1 to Gas6, NOx and their RefO2 entries, the translation set here is
            // overwritten by rsm.GetLabel in TransReportList. Each entry passes the filter only
            // while its sensor slot is enabled.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1,
                    Trans = LanguageManager.Instance.GetTranslation("400214")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2,
                    Trans = LanguageManager.Instance.GetTranslation("400215")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3,
                    Trans = LanguageManager.Instance.GetTranslation("400216")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4,
                    Trans = LanguageManager.Instance.GetTranslation("400217")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5,
                    Trans = LanguageManager.Instance.GetTranslation("400218")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6,
                    Trans = LanguageManager.Instance.GetTranslation("400219")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx,
                    Trans = LanguageManager.Instance.GetTranslation("400220")
                }, rsm, cfg5, sensors));
            // Each RefO2 report entry follows the sensor slot of its plain gas. For example,
            // Gas2RefO2 stays only while GAS2_INDEX is enabled.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400222")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400223")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400224")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400225")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400226")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400227")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2,
                    Trans = LanguageManager.Instance.GetTranslation("400229")
                }, rsm, cfg5, sensors));
            // Draft, Smoke, COmax, Tflow, Pgas, ThermalPower, I_ion and PI keep these translations
            // unchanged. CheckReportList always accepts them.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Draft,
                    Trans = LanguageManager.Instance.GetTranslation("400231")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Smoke,
                    Trans = LanguageManager.Instance.GetTranslation("400233")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_COmax,
                    Trans = LanguageManager.Instance.GetTranslation("400243")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflow,
                    Trans = LanguageManager.Instance.GetTranslation("400235")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Pgas,
                    Trans = LanguageManager.Instance.GetTranslation("400240")
                }, rsm, cfg5, sensors));
            // Pitot is the only entry whose validity depends on cfg2. It is kept only when cfg2 is
            // non-null and its Pitot value is exactly 1.
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Pitot,
                    Trans = LanguageManager.Instance.GetTranslation("400237")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_ThermalPower,
                    Trans = LanguageManager.Instance.GetTranslation("400255")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_I_ion,
                    Trans = LanguageManager.Instance.GetTranslation("400237")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_PI,
                    Trans = LanguageManager.Instance.GetTranslation("400238")
                }, rsm, cfg5, sensors));
            // Unlike the analysis list, the two COAUTO report entries are kept only while
            // AnalyzerData.CheckCOAuto() returns true at enumeration time.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTO,
                Trans = LanguageManager.Instance.GetTranslation("400251")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2,
                Trans = LanguageManager.Instance.GetTranslation("400252")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_P,
                Trans = LanguageManager.Instance.GetTranslation("400259")
            }, rsm, cfg5, sensors));

            // The ppm group from NOx_ppm to Gas6RefO2_ppm takes its text from rsm.GetLabel. The
            // keys given here, some of them repeated, are replaced.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400264")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400267")
                }, rsm, cfg5, sensors));
            // CO_EXT keeps its own translation and is always accepted by CheckReportList.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_CO_EXT,
                Trans = LanguageManager.Instance.GetTranslation("400258")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400259")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400260")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400261")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400262")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400262")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400263")
            }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400265")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400266")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400266")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400266")
                }, rsm, cfg5, sensors));
            trankeys.Add(TransReportList(
                new EnumTrans<REPORT_LIST_ENUM>()
                {
                    Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm,
                    Trans = LanguageManager.Instance.GetTranslation("400266")
                }, rsm, cfg5, sensors));

            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm,
                Trans = LanguageManager.Instance.GetTranslation("400267")
            }, rsm, cfg5, sensors));

            // MAX and DUMMY close the list. CheckReportList has no case for either, so onlyValid
            // removes them.
            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_MAX,
                Trans = LanguageManager.Instance.GetTranslation("400214")
            }, rsm, cfg5, sensors));

            trankeys.Add(TransReportList(new EnumTrans<REPORT_LIST_ENUM>()
            {
                Enum = REPORT_LIST_ENUM.REPORT_LIST_DUMMY,
                Trans = LanguageManager.Instance.GetTranslation("400214")
            }, rsm, cfg5, sensors));

            // Lazy like the analysis filter. The lambda captures cfg2, so the Pitot check reads
            // cfg2.Pitot, and the sensor and CO auto checks read AnalyzerData, each time the
            // result is enumerated.
            if (onlyValid)
            {
                return trankeys.Where(cf =>
                {
                    // The cast cannot fail, because every element added above is an
                    // EnumTrans<REPORT_LIST_ENUM>.
                    var p = ((EnumTrans<REPORT_LIST_ENUM>) cf).Enum;
                    return K6Configuration6.CheckReportList(p, cfg2);
                });
            }

            return trankeys;
        }

        /// <summary>
        /// Adjusts the text of one analysis entry and returns the same instance it was given,
        /// changed in place. Example: if Trans is "A" and the suffix translation is "B", a Qs entry
        /// ends as "A B)". Gas, NOx and ppm entries have their text replaced outright, and every
        /// other value passes through unchanged.
        /// </summary>
        private static EnumTrans<ANALYSIS_LIST_ENUM> TransAnalysisList(
            EnumTrans<ANALYSIS_LIST_ENUM> cfg6, K6ReportStringsManager rsm, Configuration5 cfg5, List<Sensor> sensors)
        {
            switch (cfg6.Enum)
            {
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
                    // Appends a space, the translated suffix and a closing parenthesis. No opening
                    // parenthesis is added here, so any opening one must already be in Trans.
                    cfg6.Trans =
                        cfg6.Trans + " " + LanguageManager.Instance.GetTranslation("400301") + ")";
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
                    // Same pattern as the plain group, using a different suffix translation for
                    // the five HHV entries.
                    cfg6.Trans =
                        cfg6.Trans + " " + LanguageManager.Instance.GetTranslation("400302") + ")";
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm:
                    // As in TransReportList, GetLabel receives a report-list code as a byte. The
                    // analysis code is therefore first mapped with
                    // K6DataStructsFunctions.Analysis2Report. cfg5 and sensors are passed on
                    // unchanged for the lookup.
                    cfg6.Trans = rsm.GetLabel((byte) K6DataStructsFunctions.Analysis2Report(cfg6.Enum), cfg5, sensors);
                    break;
            }

            return cfg6;
        }

        /// <summary>
        /// Report-list counterpart of TransAnalysisList, with its own suffix keys. The Qs to Et and
        /// HHV groups get suffixes, the gas, NOx and ppm groups get rsm labels, and every other
        /// entry, including Pitot and COAUTO, is returned unchanged.
        /// </summary>
        private static EnumTrans<REPORT_LIST_ENUM> TransReportList(
            EnumTrans<REPORT_LIST_ENUM> cfg6, K6ReportStringsManager rsm, Configuration5 cfg5, List<Sensor> sensors)
        {
            switch (cfg6.Enum)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    cfg6.Trans =
                        cfg6.Trans + " " + LanguageManager.Instance.GetTranslation("400234") + ")";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                    cfg6.Trans =
                        cfg6.Trans + " " + LanguageManager.Instance.GetTranslation("400236") + ")";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                    // The report enum value is itself the code given to GetLabel, so it is cast to
                    // byte directly, without the Analysis2Report mapping used for analysis
                    // entries.
                    cfg6.Trans = rsm.GetLabel((byte) cfg6.Enum, cfg5, sensors);
                    break;
            }

            return cfg6;
        }

        /// <summary>
        /// Decides whether an analysis entry may be offered. Fixed measurement entries are always
        /// accepted. Each gas family is accepted only while its sensor slot is enabled in
        /// AnalyzerDataProvider.AnalyzerData. EMPTY, MAX, DUMMY and any unlisted value fall through
        /// to false. The answer depends on shared analyzer state read at call time.
        /// </summary>
        private static bool CheckAnalysisList(ANALYSIS_LIST_ENUM f)
        {
            switch (f)
            {
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_GasCO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Lambda:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_ExcAir:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tflue:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tair:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Draft:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI:
                // COAUTO and COAUTORefO2 are accepted here without any check, whereas
                // CheckReportList asks CheckCOAuto for the matching report entries.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_CO_EXT:
                    return true
                        ;
                // The four variants of a gas (plain, RefO2, _ppm, RefO2_ppm) follow one sensor
                // slot. Disabling GAS1_INDEX therefore removes all four Gas1 entries together, and
                // the same holds for Gas2 to Gas6.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS1_INDEX);
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS2_INDEX);
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS3_INDEX);
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS4_INDEX);
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS5_INDEX);
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS6_INDEX);
                // The NOx family uses K6Configuration5.GASNOx_INDEX instead of a Configuration5
                // index.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(K6Configuration5
                            .GASNOx_INDEX);
            }

            // Reached for EMPTY, MAX, DUMMY and any enum value without a case, so the filtered
            // list never offers them.
            return false;
        }

        /// <summary>
        /// Report-list validity check. It has the same always-true and per-sensor groups as
        /// CheckAnalysisList, plus a Pitot check against cfg2 and a CO auto check against
        /// AnalyzerData. Anything without a case, including EMPTY, MAX and DUMMY, returns false.
        /// </summary>
        private static bool CheckReportList(REPORT_LIST_ENUM f, Configuration02 cfg2)
        {
            switch (f)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                case REPORT_LIST_ENUM.REPORT_LIST_dT:
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Draft:
                // Smoke, COmax, Tflow, Pgas, ThermalPower and I_ion exist only in the report list,
                // and they are always accepted.
                case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                case REPORT_LIST_ENUM.REPORT_LIST_PI:
                case REPORT_LIST_ENUM.REPORT_LIST_P:
                case REPORT_LIST_ENUM.REPORT_LIST_CO_EXT:
                    return true
                        ;
                // Each gas family uses the same Configuration5 slot as in CheckAnalysisList, so
                // the two filtered lists offer the same gases for a given sensor state.
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS1_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS2_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS3_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS4_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS5_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(Configuration5
                            .GAS6_INDEX);
                // The NOx family follows K6Configuration5.GASNOx_INDEX, as in the analysis check.
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                    return AnalyzerDataProvider.AnalyzerData
                        .SensorEnabled(K6Configuration5
                            .GASNOx_INDEX);
                // A null cfg2 short-circuits to false before Pitot is read. Any Pitot value other
                // than 1, such as 0 or 2, also rejects the entry.
                case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                    return cfg2 != null && cfg2.Pitot == 1;
                // Both COAUTO entries depend on the same CheckCOAuto call, read from AnalyzerData
                // when the filter runs.
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                    return AnalyzerDataProvider.AnalyzerData.CheckCOAuto();
            }

            // Reached for EMPTY, MAX, DUMMY and any report code without a case, so these are
            // dropped when onlyValid is true.
            return false;
        }
    }
}
