/*
 * Wraps one analyzer configuration block, decoded into a K2DataStructs.CONFIGURATION_6 structure,
 * and builds the translated option lists used to pick analysis and report entries. The byte-array
 * constructor decodes the block and then compacts the analysis list and the report list, so kept
 * bytes come first and the remaining slots become 255. ToRawByte encodes the structure back to
 * bytes, and Copy chains the two steps. The static AnalysisListTrans and ReportsListTrans methods
 * build fixed lists of enum and label pairs, relabel some entries through alTranslation or
 * rlTranslation, and on request filter them through alEnabled or rlEnabled against the sensors and
 * settings held in an AnalyzerData. The instance members share state only through the _config_6
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K2.Report;
using EllaLio.Core.K2.Data;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K2.Data.Analyzer
{
    /// <summary>
    /// Serializable configuration class whose added state is the decoded _config_6 structure. The
    /// base Configuration6 declares the overridable AnalysisList, ReportList, Copy and ToRawByte
    /// members that are supplied here.
    /// </summary>
    [Serializable]
    public class K2Configuration6 : Configuration6, ISerializable
    {
        /// <summary>
        /// Decoded configuration structure. Every property here reads from or writes into its
        /// fields, and ToRawByte encodes it back, so list contents are held in this one place.
        /// </summary>
        private K2DataStructs.CONFIGURATION_6 _config_6;

        /// <summary>
        /// Builds an instance from the raw bytes of the block. Order matters here: the structure
        /// must be decoded before the two compaction passes run, because those passes read and
        /// replace analysis_list and report_list inside it.
        /// </summary>
        public K2Configuration6(byte[] rawData)
            : base()
        {
            // FromRawByte turns the byte array into the structure type named by the type argument,
            // and the result is stored whole in _config_6.
            _config_6 = this.FromRawByte<K2DataStructs.CONFIGURATION_6>(rawData);
            // Both lists are compacted right after decoding, so any reader of AnalysisList or
            // ReportList sees kept entries first and 255 padding after them. The two passes touch
            // different fields and do not depend on each other's order.
            ForceAscendingOrder4AnalysisList();
            ForceAscendingOrder4ReportList();
        }

        /// <summary>
        /// Deserialization constructor that the formatter calls for ISerializable types. It
        /// restores the structure from the byte array stored under the key raw_data, using the same
        /// FromRawByte decoder as the byte-array constructor. Unlike that constructor, it does not
        /// run the two compaction passes, so the lists keep the order held in the stored bytes.
        /// </summary>
        public K2Configuration6(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base()
        {
            // GetValue returns object, so the cast to a byte array is needed. If the key is
            // absent, SerializationInfo throws and no instance is built.
            Byte[] tmp_C6 = (System.Byte[])info.GetValue("raw_data", typeof(System.Byte[]));

            // Decoding uses the same call as the byte-array constructor, so the stored bytes are
            // read with the structure layout that ToRawByte writes.
            _config_6 = this.FromRawByte<K2DataStructs.CONFIGURATION_6>(tmp_C6);
            
        }    

        /// <summary>
        /// Analysis selection list as raw bytes. The getter hands out the array held in the
        /// structure itself, so writing into the returned array changes this configuration. The
        /// setter instead stores a fresh array.
        /// </summary>
        public override byte[] AnalysisList
        {
            get 
            {
                // There is no null handling in the getter. If the decoded structure holds no
                // analysis list, null is returned, and the compaction pass also leaves a null list
                // as it is.
                return _config_6.analysis_list; 
            }
            set
            {
                // A null assignment is ignored and the current list stays as it was, so assigning
                // null never clears the list.
                if(value != null)
                {
                    // For a byte[] value the cast changes nothing; it only binds the value to a
                    // local name.
                    byte[] l = (byte[])value;
                    // The new array takes the length of the incoming value, not the old length, so
                    // assigning a 10-byte array leaves a 10-byte list. Count() on an array equals
                    // its Length. The setter does not run the compaction pass, so the stored order
                    // is exactly the caller's order until the next decode through the byte-array
                    // constructor.
                    _config_6.analysis_list = new byte[l.Count()];
                    Array.Copy(l, _config_6.analysis_list, l.Count());
                }
            }
        }

        /// <summary>
        /// Report selection list, with the same getter and setter rules as AnalysisList: the getter
        /// exposes the stored array, and the setter copies into a new array sized to the value.
        /// </summary>
        public override byte[] ReportList
        {
            get
            {
                return _config_6.report_list;
            }
            set
            {
                // Null is ignored here too, leaving report_list unchanged.
                if (value != null)
                {
                    byte[] l = (byte[])value;
                    _config_6.report_list = new byte[l.Count()];
                    Array.Copy(l, _config_6.report_list, l.Count());
                }
            }
        }

        /// <summary>
        /// Read-only property over the structure's out_4_20mA_list, typed as analysis enum values.
        /// There is no setter, but the returned array is the stored one, so writes to its elements
        /// reach the structure.
        /// </summary>
        public ANALYSIS_LIST_ENUM[] Out_4_20mA
        {
            get { return _config_6.out_4_20mA_list; }
        }

        /// <summary>
        /// Produces a new instance by encoding the current structure with ToRawByte and decoding it
        /// through the byte-array constructor. Because that constructor compacts both lists, a copy
        /// of an instance whose lists were assigned in mixed order comes back with its kept entries
        /// moved to the front and 255 after them.
        /// </summary>
        public override EllaLio.Core.Data.Analyzer.Configuration6 Copy()
        {
            return new K2Configuration6(ToRawByte());
        }

        /// <summary>
        /// Encodes _config_6 back to bytes through the ToRawByte helper that takes the structure.
        /// Copy relies on this output decoding back through FromRawByte into an equal structure
        /// layout.
        /// </summary>
        public override byte[] ToRawByte()
        {
            return this.ToRawByte(_config_6);
        }

        /// <summary>
        /// This methods put all filled cells on top and the empty ones on bottom of the list.
        /// </summary>
        private void ForceAscendingOrder4AnalysisList()
        {
            // Works on a snapshot. The current list is copied into newList, and the field gets a
            // new array of the same length, which is then refilled from the snapshot. A null list
            // is skipped. Bytes below 79 are kept in their original relative order and written
            // from index 0, and no numeric sorting takes place. Every remaining slot is set to
            // 255. Example: [4, 90, 12, 255, 7] becomes [4, 12, 7, 255, 255].
            if (_config_6.analysis_list != null)
            {
                // newList holds a copy of the bytes, so later writes into the field's array cannot
                // change what the loop reads.
                byte[] newList = new byte[_config_6.analysis_list.Length];

                Array.Copy(_config_6.analysis_list, newList, _config_6.analysis_list.Length);
                // Because the field's array is replaced before the loop, the loop can write from
                // index 0 without overwriting entries it has not read yet, since all reading goes
                // through newList.
                _config_6.analysis_list = new byte[newList.Length];

                // i counts kept entries and is the next write position. After the loop it marks
                // where the padding starts.
                int i = 0;

                foreach (byte e in newList)
                {
                    // 79 is the bound for this list. Any value of 79 or more is dropped, whatever
                    // it was.
                    if (e < 79)
                    {
                        _config_6.analysis_list[i] = e;
                        i++;
                    }
                }

                // Continues from the last write position to the end, so the list length never
                // changes. With no kept entries the whole list becomes 255, and when every entry
                // is kept this loop does not run at all.
                for (; i < _config_6.analysis_list.Length; i++)
                {
                    _config_6.analysis_list[i] = 255;
                }
            }
        }

        /// <summary>
        /// Same compaction as the analysis list, applied to report_list with bound 85. Bytes below
        /// 85 move to the front in their original order, and the rest of the array is filled with
        /// 255. Example: [84, 85, 3, 200] becomes [84, 3, 255, 255].
        /// </summary>
        private void ForceAscendingOrder4ReportList()
        {
            // Null report lists are skipped, so a structure without one stays that way.
            if (_config_6.report_list != null)
            {
                byte[] newList = new byte[_config_6.report_list.Length];

                Array.Copy(_config_6.report_list, newList, _config_6.report_list.Length);
                // The fresh array is written while newList is read, so no entry is lost when kept
                // bytes shift left.
                _config_6.report_list = new byte[newList.Length];

                int i = 0;

                foreach (byte e in newList)
                {
                    // 85 is this list's bound. Each kept byte lands at position i, keeping the
                    // order in which it appeared.
                    if (e < 85)
                    {
                        _config_6.report_list[i] = e;
                        i++;
                    }
                }

                // Padding runs from i to the end, keeping the array length unchanged.
                for (; i < _config_6.report_list.Length; i++)
                {
                    _config_6.report_list[i] = 255;
                }
            }
        }

        /// <summary>
        /// Builds the analysis option list as EnumTrans&lt;ANALYSIS_LIST_ENUM&gt; items stored as
        /// object, in a fixed display order. Each item starts with a string from LanguageManager
        /// and then passes through alTranslation, which may extend or replace that string. When H2
        /// is true, the TAUX, Thead and PI entries are left out entirely. When onlyValid is true,
        /// the result is filtered by alEnabled, with showEmptyAnalysis deciding whether the EMPTY
        /// entry stays. Otherwise every built entry is returned.
        /// </summary>
        public static IEnumerable<object> AnalysisListTrans(K2ReportStringsManager rsm, AnalyzerData aData, Boolean onlyValid, bool showEmptyAnalysis, bool H2)
        {
            // The item type is object, so consumers and the filter below must cast each item back
            // to EnumTrans<ANALYSIS_LIST_ENUM>.
            List<object> analysisList = new List<object>();

            // The first entry is the EMPTY choice. It is always built, and only the filter can
            // drop it.
            EnumTrans<ANALYSIS_LIST_ENUM> tmp = alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EMPTY, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringOne") }, rsm, aData);
            analysisList.Add(tmp);

            tmp = alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwo") }, rsm, aData);
            analysisList.Add(tmp);

            tmp = alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VCO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThree") }, rsm, aData);
            analysisList.Add(tmp);

            tmp = alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Luft, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFour") }, rsm, aData);
            analysisList.Add(tmp);

            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EXC_AIR, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TFlue, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TAir, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeven") }, rsm, aData));
            // Skipped, not filtered: with H2 the TAUX entry is never created, so neither onlyValid
            // nor alEnabled can bring it back.
            if (!H2)
                analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TAUX, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tpeltier, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringNine") }, rsm, aData));
            // With H2 the Thead entry is likewise absent from the built list.
            if (!H2)
                analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Thead, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Those, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEleven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_dT, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwelve") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFourteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFifteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventeen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEighteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringNineteen") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwenty") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentyone") }, rsm, aData));
            // From Gas1 on, alTranslation replaces the fetched string for the gas, NDIR, NOx,
            // reference-O2 and ppm entries with a label from the report strings manager. For those
            // items, the translation passed in here is overwritten.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentyfour") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentyfive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentysix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentyeight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringTwentynine") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirty") }, rsm, aData));
            // The three NDIR entries and NOx are relabelled from rsm by alTranslation.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtyone") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtyfour") }, rsm, aData));
            // The reference-O2 variants are relabelled from rsm as well, each first mapped to its
            // report item.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtyfive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtysix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtyeight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringThirtynine") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringForthy") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortyone") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2RefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortyfour") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortyfive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortysix") }, rsm, aData));
            // Rus and Russ get no relabelling, and alEnabled accepts them in every case.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Rus, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Russ, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFortyeight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFiftysix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFiftyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_FlowRate, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFiftyeight") }, rsm, aData));
            // With H2 the PI entry is left out.
            if (!H2)
                analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFiftynine") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixty") }, rsm, aData));
            // The ppm group, from NOx_ppm through NDIR_HCRefO2_ppm, is relabelled from rsm too.
            // This list has no NDIR_CO2 ppm entry.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtyone") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtyfour") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtyfive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtysix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtyeight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSixtynine") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventy") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventyone") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventyfour") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventyfive") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventysix") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventyseven") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventyeight") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringSeventynine") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEighty") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEightyone") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEightytwo") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEightythree") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringEightyfour") }, rsm, aData));
            // VPitot has no case in alTranslation, so it keeps its translation, and alEnabled
            // always accepts it.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VPitot, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFiftytwo") }, rsm, aData));
            // MAX and DUMMY are built with the same translation key. alEnabled falls to its
            // default branch for both, so onlyValid removes them.
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_MAX, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFifty") }, rsm, aData));
            analysisList.Add(alTranslation(new EnumTrans<ANALYSIS_LIST_ENUM> { Enum = ANALYSIS_LIST_ENUM.ANALYSIS_LIST_DUMMY, Trans = LanguageManager.Instance.GetTranslation("Analysis.Lang.StringFifty") }, rsm, aData));

            // Where is lazy: the filter runs each time the result is enumerated and reads aData at
            // that moment. The cast inside the lambda assumes every item is an
            // EnumTrans<ANALYSIS_LIST_ENUM>. Without onlyValid, the list itself is returned.
            if (onlyValid)
                return analysisList.Where(ey => alEnabled(showEmptyAnalysis, ((EnumTrans<ANALYSIS_LIST_ENUM>)ey).Enum, aData));
            else
                return analysisList;
        }

        /// <summary>
        /// Report counterpart of AnalysisListTrans. It builds EnumTrans&lt;REPORT_LIST_ENUM&gt;
        /// items from the Configurazione6 translation keys, passes each through rlTranslation,
        /// omits Taux, Thead and PI when H2 is true, and filters with rlEnabled when onlyValid is
        /// true. This list has entries the analysis list lacks, such as Draft, Smoke, COmax, Tflow,
        /// Pgas, Pitot, ThermalPower, I_ion and Tsen, and it has no Rus, Russ or VPitot entries.
        /// </summary>
        public static IEnumerable<object> ReportsListTrans(K2ReportStringsManager rsm, AnalyzerData aData, Boolean onlyValid, bool showEmptyAnalysis, bool H2) 
        {
            // Items are stored as object, so the filter lambda casts them back to
            // EnumTrans<REPORT_LIST_ENUM>.
            List<object> reportList = new List<object>();

            // EMPTY comes first, and rlEnabled keeps it only when showEmptyAnalysis is true.
            EnumTrans<REPORT_LIST_ENUM> tmp = rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_EMPTY, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringOne") }, rsm, aData);
            reportList.Add(tmp);

            tmp = rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_GasO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwo") }, rsm, aData);
            reportList.Add(tmp);

            tmp = rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_GasCO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThree") }, rsm, aData);
            reportList.Add(tmp);

            tmp = rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Lambda, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFour") }, rsm, aData);
            reportList.Add(tmp);

            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_ExcAir, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflue, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tair, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeven") }, rsm, aData));
            // H2 removes Taux from the built list rather than marking it disabled.
            if (!H2)
                reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Taux, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tpeltier, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringNine") }, rsm, aData));
            if (!H2)
                reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Thead, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Those, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEleven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_dT, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwelve") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Es, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFourteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFifteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Et, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventeen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEighteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Es_HHV, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringNineteen") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwenty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Et_HHV, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentyone") }, rsm, aData));
            // From Gas1 through the ppm items, rlTranslation replaces the fetched string with a
            // label from rsm.
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentyfive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentysix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas7, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentyeight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas8, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringTwentynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas9, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtyfive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtysix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtyeight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringThirtynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringForthy") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2RefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortyfive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortysix") }, rsm, aData));
            // Draft through Tsen have no case in rlTranslation. rlEnabled always keeps them,
            // except Pitot, which depends on the Configuration2 Pitot byte.
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Draft, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Smoke, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortyeight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_COmax, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFortynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tflow, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFifty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Pgas, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Pitot, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_ThermalPower, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_I_ion, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Tsen, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftyfive") }, rsm, aData));
            // COAUTO and COAUTORefO2 keep their translations, and the filter shows them only when
            // CheckCOAuto allows.
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTO, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftysix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_FlowRate, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftyeight") }, rsm, aData));
            // With H2 the PI entry is omitted.
            if (!H2)
                reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_PI, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFiftynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_P, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtyfive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtysix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtyeight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas7_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSixtynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas8_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventy") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas9_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventyfour") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventyfive") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventysix") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventyseven") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventyeight") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringSeventynine") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEighty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEightyone") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEightytwo") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEightythree") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2_ppm, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringEightyfour") }, rsm, aData));
            // MAX and DUMMY are not matched by rlEnabled, so its default branch drops them when
            // filtering.
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_MAX, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFifty") }, rsm, aData));
            reportList.Add(rlTranslation(new EnumTrans<REPORT_LIST_ENUM> { Enum = REPORT_LIST_ENUM.REPORT_LIST_DUMMY, Trans = LanguageManager.Instance.GetTranslation("Configurazione6.Lang.StringFifty") }, rsm, aData));

            // Deferred filtering, as in AnalysisListTrans. The lambda casts each object to
            // EnumTrans<REPORT_LIST_ENUM> and asks rlEnabled whether to keep it.
            if (onlyValid)
                return reportList.Where(ez => rlEnabled(showEmptyAnalysis, ((EnumTrans<REPORT_LIST_ENUM>)ez).Enum, aData));
            else
                return reportList;
        }

        /// <summary>
        /// Adjusts the display text of one analysis entry and returns the same object it received,
        /// with Trans set in place. Energy items get a space, a translated suffix and a closing
        /// bracket appended. Gas, NDIR, NOx, reference-O2 and ppm items have their text replaced by
        /// a label from rsm. Every other entry is returned unchanged.
        /// </summary>
        private static EnumTrans<ANALYSIS_LIST_ENUM> alTranslation(EnumTrans<ANALYSIS_LIST_ENUM> em, K2ReportStringsManager rsm, AnalyzerData aData)
        {
            // Only the enum value selects a branch. The incoming Trans is used only as the base
            // for the suffix cases.
            switch (em.Enum)
            {
                // For Qs, Es, Ec and Et, with original text T and the LanguageFlow translation S,
                // the result is T, a space, S and a closing bracket.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et:
                    em.Trans = em.Trans + " " + LanguageManager.Instance.GetTranslation("Core.K2.Report.ReportStrings.LanguageFlow") + "]";
                    break;
                // The five HHV items use the LanguageHighCal suffix, with the same
                // space-and-bracket pattern.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qs_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Qt_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Es_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Ec_HHV:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Et_HHV:
                    em.Trans = em.Trans + " " + LanguageManager.Instance.GetTranslation("Core.K2.Report.ReportStrings.LanguageHighCal") + "]";
                    break;
                // For these items the translation built by the caller is discarded. The analysis
                // value is first mapped to its report counterpart by
                // K2DataStructsFunctions.Analysis2Report, narrowed to a byte, and passed to
                // rsm.GetLabel together with the Configuration5 and Sensors data from aData.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2_ppm:
                    // rsm and aData are used only in this branch; the suffix branches and the
                    // default read neither of them.
                    em.Trans = rsm.GetLabel((Byte)K2DataStructsFunctions.Analysis2Report(em.Enum), aData.Configuration5, aData.Sensors);
                    break;
                // Entries such as EMPTY, VO2, the temperatures, Rus and VPitot keep the
                // translation the caller set.
                default:
                    break;
            }

            // The same instance is returned, which lets callers build an item and add it in one
            // expression.
            return em;
        }

        /// <summary>
        /// Report counterpart of alTranslation, with two differences. Qs, Es, Ec and Et take the
        /// LanguageLowCal suffix. The label lookup casts the report enum straight to a byte, with
        /// no mapping step, since the value is already a report item. Entries not listed keep their
        /// text.
        /// </summary>
        private static EnumTrans<REPORT_LIST_ENUM> rlTranslation(EnumTrans<REPORT_LIST_ENUM> ep, K2ReportStringsManager rsm, AnalyzerData aData)
        {
            // The switch reads only ep.Enum, and the branches change only ep.Trans.
            switch (ep.Enum)
            {
                case REPORT_LIST_ENUM.REPORT_LIST_Qs:
                case REPORT_LIST_ENUM.REPORT_LIST_Es:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec:
                case REPORT_LIST_ENUM.REPORT_LIST_Et:
                    // With original text T and suffix S, the result is T, a space, S and a closing
                    // bracket.
                    ep.Trans = ep.Trans + " " + LanguageManager.Instance.GetTranslation("Core.K2.Report.ReportStrings.LanguageLowCal") + "]";
                    break;
                case REPORT_LIST_ENUM.REPORT_LIST_Qs_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Qt_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Es_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Ec_HHV:
                case REPORT_LIST_ENUM.REPORT_LIST_Et_HHV:
                    ep.Trans = ep.Trans + " " + LanguageManager.Instance.GetTranslation("Core.K2.Report.ReportStrings.LanguageHighCal") + "]";
                    break;
                // For these gas, NDIR, NOx, reference-O2 and ppm report items, the text is
                // replaced by rsm.GetLabel.
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2_ppm:
                    // The byte passed is the enum's own underlying value, unlike alTranslation,
                    // which maps through Analysis2Report first.
                    ep.Trans = rsm.GetLabel((Byte)ep.Enum, aData.Configuration5, aData.Sensors);
                    break;
                default:
                    break;
            }

            // Returns the instance it was given, with Trans possibly updated.
            return ep;
        }

        /// <summary>
        /// Decides whether an analysis entry is offered when AnalysisListTrans filters. showAll
        /// affects only the EMPTY entry. Gas, NDIR and NOx families are accepted when aData reports
        /// their sensor slot enabled. The Peltier group depends on the K2 Configuration2 Peltier
        /// value, and the COAUTO items depend on CheckCOAuto. Rus, Russ and a group of computed
        /// items are always accepted. Anything not listed, including MAX and DUMMY, is rejected.
        /// </summary>
        private static Boolean alEnabled(Boolean showAll, ANALYSIS_LIST_ENUM item, AnalyzerData aData)
        {
            //Verifico se devo visualizzare la voce vuota
            if (item == ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EMPTY)
                return showAll;

            // Every case below assigns isOk before break, which the compiler requires before the
            // value is returned.
            Boolean isOk;

            // Sections cover physical sensors, particulate sensors and other items; the region
            // names carry no logic.
            switch (item)
            {
                #region Fisical Sensors
                /// Verifico che la sonda sia abilitata nella AnalyzerData
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas1RefO2_ppm:
                    // One sensor check covers all four Gas1 variants, plain, reference-O2 and both
                    // ppm forms, so the GAS1_INDEX slot shows or hides them together. The groups
                    // for Gas2 to Gas9 follow the same pattern with their own slot indexes.
                    isOk = aData.SensorEnabled(Configuration5.GAS1_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas2RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS2_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas3RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS3_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas4RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS4_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas5RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS5_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas6RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS6_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas7RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS7_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas8RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS8_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Gas9RefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.GAS9_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO2RefO2:
                    // The NDIR CO2 group has only the plain and reference-O2 cases, and both are
                    // tied to the NDIR_CO2IR_INDEX slot.
                    isOk = aData.SensorEnabled(Configuration5.NDIR_CO2IR_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CO_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_CORefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.NDIR_COIR_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HC_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NDIR_HCRefO2_ppm:
                    isOk = aData.SensorEnabled(Configuration5.NDIR_HCIR_INDEX);
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOx_ppm:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_NOxRefO2_ppm:
                    // The NOx slot index comes from K2Configuration5 rather than Configuration5,
                    // unlike the other groups.
                    isOk = aData.SensorEnabled(K2Configuration5.GASNOx_INDEX);
                    break;
                #endregion Fisical Sensors
                #region Particulate Sensors
                // Rus and Russ are accepted regardless of sensors or settings.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Rus:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Russ:
                    isOk = true;
                    break;
                #endregion Particulate Sensors
                #region Others
                // Tpeltier, Thead and Those share one condition read from Configuration2.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Tpeltier:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Thead:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Those:
                    // The as cast yields null when Configuration2 is null or is not a
                    // K2Configuration2.
                    K2Configuration2 config2K2 = aData.Configuration2 as K2Configuration2;
                    // Accepted when there is no K2 Configuration2 to consult or when its Peltier
                    // value is non-zero. Only a K2Configuration2 with Peltier equal to 0 hides
                    // these three entries.
                    isOk = config2K2 == null || config2K2.Peltier != 0;
                    break;
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTO:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_COAUTORefO2:
                    // Both CO auto entries follow aData.CheckCOAuto.
                    isOk = aData.CheckCOAuto();
                    break;
                // These computed and temperature entries are always accepted. TAUX and PI are
                // listed here, but with H2 the list builder never creates them.
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VCO2:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_Luft:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_EXC_AIR:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TFlue:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TAir:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_TAUX:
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
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_FlowRate:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_PI:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_P:
                case ANALYSIS_LIST_ENUM.ANALYSIS_LIST_VPitot:
                    isOk = true;
                    break;
                #endregion Others
                // Values not listed, such as MAX and DUMMY, are rejected.
                default:
                    isOk = false;
                    break;
            }

            // The result depends only on the enum value and aData, never on showAll, except for
            // the EMPTY entry handled above.
            return isOk;
        }

        /// <summary>
        /// Decides whether a report entry is kept when ReportsListTrans filters, returning straight
        /// from each case instead of collecting a flag. Most measured and computed items are always
        /// kept. The Peltier group follows Configuration2K2.Peltier, gas families follow their
        /// sensor slots, Pitot follows the Configuration2 Pitot byte, and COAUTO follows
        /// CheckCOAuto. Values not listed are rejected.
        /// </summary>
        private static Boolean rlEnabled(Boolean showAll, REPORT_LIST_ENUM item, AnalyzerData aData)
        {
            //Verifico se devo visualizzare la voce vuota
            if (item == REPORT_LIST_ENUM.REPORT_LIST_EMPTY)
                return showAll;

            // Cases are grouped by the condition they share, so adding a report item means placing
            // its case beside the items with the same rule.
            switch (item)
            {
                #region Fisical Sensors
                /// Verifico che la sonda sia abilitata nella AnalyzerData
                case REPORT_LIST_ENUM.REPORT_LIST_GasO2:
                case REPORT_LIST_ENUM.REPORT_LIST_GasCO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Lambda:
                case REPORT_LIST_ENUM.REPORT_LIST_ExcAir:
                case REPORT_LIST_ENUM.REPORT_LIST_Tflue:
                case REPORT_LIST_ENUM.REPORT_LIST_Tair:
                case REPORT_LIST_ENUM.REPORT_LIST_Taux:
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
                case REPORT_LIST_ENUM.REPORT_LIST_Smoke:
                case REPORT_LIST_ENUM.REPORT_LIST_COmax:
                case REPORT_LIST_ENUM.REPORT_LIST_Tflow:
                case REPORT_LIST_ENUM.REPORT_LIST_Pgas:
                case REPORT_LIST_ENUM.REPORT_LIST_ThermalPower:
                case REPORT_LIST_ENUM.REPORT_LIST_I_ion:
                case REPORT_LIST_ENUM.REPORT_LIST_Tsen:
                case REPORT_LIST_ENUM.REPORT_LIST_FlowRate:
                case REPORT_LIST_ENUM.REPORT_LIST_PI:
                case REPORT_LIST_ENUM.REPORT_LIST_P:
                    // These items are kept whatever the sensors or settings. Taux and PI appear
                    // here even though H2 keeps them out of the list.
                    return true;
                case REPORT_LIST_ENUM.REPORT_LIST_Tpeltier:
                case REPORT_LIST_ENUM.REPORT_LIST_Thead:
                case REPORT_LIST_ENUM.REPORT_LIST_Those:
                    // Unlike alEnabled, these items are kept only when Peltier is non-zero, and
                    // there is no separate branch for a missing K2 configuration.
                    return aData.Configuration2K2.Peltier != 0;
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas1RefO2_ppm:
                    // Gas families use the same sensor slot indexes as alEnabled, so an analysis
                    // entry and its report counterpart appear or disappear together.
                    return aData.SensorEnabled(Configuration5.GAS1_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas2RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS2_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas3RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS3_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas4RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS4_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas5RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS5_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas6RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS6_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas7RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS7_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas8RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS8_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_Gas9RefO2_ppm:
                    return aData.SensorEnabled(Configuration5.GAS9_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO2RefO2:
                    // NDIR CO2 has only the plain and reference-O2 cases, matching the analysis
                    // side.
                    return aData.SensorEnabled(Configuration5.NDIR_CO2IR_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CO_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_CORefO2_ppm:
                    return aData.SensorEnabled(Configuration5.NDIR_COIR_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HC_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NDIR_HCRefO2_ppm:
                    return aData.SensorEnabled(Configuration5.NDIR_HCIR_INDEX);
                case REPORT_LIST_ENUM.REPORT_LIST_NOx:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2:
                case REPORT_LIST_ENUM.REPORT_LIST_NOx_ppm:
                case REPORT_LIST_ENUM.REPORT_LIST_NOxRefO2_ppm:
                    // NOx uses the K2Configuration5 slot index, as in alEnabled.
                    return aData.SensorEnabled(K2Configuration5.GASNOx_INDEX);
                #endregion Fisical Sensors
                #region Particulate Sensors
                // Pitot is kept only when Configuration2 exists and its Pitot byte equals 1.
                case REPORT_LIST_ENUM.REPORT_LIST_Pitot:
                    Configuration02 _config_2 = aData.Configuration2;
                    // A null Configuration2 becomes a null nullable byte, so the check below can
                    // treat it as not configured without reading through a null reference.
                    byte? config_2_pitot = _config_2 == null
                    ? (byte?)null
                    : _config_2.Pitot;

                    // Null gives false. Otherwise only the value 1 gives true, so a Pitot byte of
                    // 0 or 2 hides the entry.
                    return config_2_pitot == null
                        ? false
                        : config_2_pitot == 1;
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTO:
                case REPORT_LIST_ENUM.REPORT_LIST_COAUTORefO2:
                    // Both CO auto report entries follow CheckCOAuto, as in the analysis filter.
                    return aData.CheckCOAuto();
                #endregion Particulate Sensors
                // Any value not listed, including MAX and DUMMY, is dropped.
                default:
                    return false;
            }
        }

    }
}
