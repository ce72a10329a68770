using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using System;
using System.Collections.Generic;
using SW;
using System.Runtime.Serialization;
using System.Linq;

namespace EllaLio.Core.K6.Data.Analyzer
{
    /// <summary>
    /// Data structure for K6, which contains all valid data of the device to be stored in an .asa file for serialization purposes
    /// </summary>
    [Serializable()]
    public class K6AnalyzerData : K0AnalyzerData
    {
        /// <summary>
        /// This constructor for this object is invoked when the inherited ISerializable GetObjectData
        /// and SetObjectData interfaces are called
        /// </summary>
        public K6AnalyzerData() : base() { }

        /// <summary>
        /// Constructor required for the get pattern that handles deserialization. invoked by the system automatically.
        /// </summary>
        public K6AnalyzerData(SerializationInfo info, StreamingContext ctxt)
        {
            vComDataVersionT = (K6VComVersionDataT)info.GetValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双嘞嚫嗈嗙嘝嗈嗺嗇嘩囫囜幇幏帯帱嶳嶦嶝嶦嶸嶟嶦嶵嶢嶠巄嵽嶙嶦嶧", 62169), typeof(K6VComVersionDataT));
            vComVersionSystemT = (VComVersionSystemT)info.GetValue(StringDecoder.Decode("外夣夣夢失夯夯夾失夻夸套夼夭夳夰夦夞夣声喪属喙嗛憥憷憶嬝宣寣寣嶚峇峙崩峒峁峕崩峗崠崚峅峈峓崰帲徧徥徱徤徜", 59371), typeof(VComVersionSystemT));
            configuration0 = (K6Configuration0)info.GetValue(StringDecoder.Decode("外夣夣夢失夯夯夾失夻夸套夼夭夳夰夦夞夣声喪属喙嗛憥憷憶嬝野土嶯嶟嶔岆岄岟岑崅峃岃岊岂岁峋岀峄岈崖", 59581), typeof(K6Configuration0));
            configuration2 = (K6Configuration2)info.GetValue(StringDecoder.Decode("夔夕夕夤夳夵夵夰夳夽夺右夾天夵夰夨夜夕夠异奱奱奰奿奠奠嬟嬾寤嶇岍岖峂岜岘崅崇岪岫岑岄岋岜岕岅岤岛", 63405), typeof(K6Configuration2));
            configuration4 = (K6Configuration4)info.GetValue(StringDecoder.Decode("夔夕夕夤夳夵夵夰夳夽夺右夾天夵夰夨夜夕夠丨夵夛夜夞夛夞夿夛婐夡央夯夥梂殻嫎崁嶊崦岒岈岟崦崅岢崍崚峰峍峑岏峓峄岈峄", 58312), typeof(K6Configuration4));
            configuration5 = (K6Configuration5)info.GetValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夷夛外多夡夯夯夾失夻夸套うヱ櫮嵷崍岈崚岂峈岑岁岺岍崋岌峍峋崳峰峠岒峉", 59214), typeof(K6Configuration5));
            configuration6 = (K6Configuration6)info.GetValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夷夛外多夡夯夯夾失夻夸套よヱ檂崍岈峋嶀岳岞伱栠憴徲崚岟峌岆峗峃岖崑崋峍", 59177), typeof(K6Configuration6));
            _Alarms = (Alarms)info.GetValue(StringDecoder.Decode("夏夑夑夌夑复复夎夑夗夗夜夑夎夈嗍嗕噥嘻双失嗘嗝嗍噽唁嗈嗯圳嶤嶓嶋嶌巓巖嶘崴巃嵿嵺岅巊岁皥岸岇岂岠岃崜峓岮", 62673), typeof(Alarms));
            headers = (Headers)info.GetValue(StringDecoder.Decode("夓夐夋夎夌夎复复丨夷夷夜夑夎夈嗍嗕噥嘻双夓夙夗允许焀懮徫孯崚嵻岠豠崠嶣崠峃巀岹崪帺巑異嵿岄嶌嵺", 60953), typeof(Headers));
            operators = (Operators)info.GetValue(StringDecoder.Decode("夑夐夌夐夘夓夗呏嗋嗈嗚噯嚖噱嗘喉嗎嗤嗯嗊嗟嗓嗔嗗嗔嗃嗚嘥嗡嗸嗑啾嗆嗓噷嗔嗺簫嫀崤岴崦岱崺崊崠岛崔崨岍崏崕崆崚峿崩崌", 57491), typeof(Operators));
            infoService = (InfoService)info.GetValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨んミ匏噫嗖嗫噝嗰唁嗕噺噳嗘嗍嗚噰交囉嚜唻嚢噏嗒嗓嗆遟夥崂嶆喌崿嶇崆崚岏崗应巀峫峄峏判崣峃峒峆岏岋崜", 63078), typeof(InfoService));
            _Fuels.AddRange((List<Fuel>)info.GetValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘯嗍嗕噥嘻双悒嗁嗌嗈嗂嗊吇嗔噧噮吀笲帤巁崾崍崿崣嵼崺崚峘崔峆峀峅岏岁岲", 59927), typeof(List<Fuel>)));

            SerializationFlavourAddition(info);
        }

        /// <summary>
        /// How many sensors does an analyzer have
        /// </summary>
        public override int SensorsCount => SENSORS_COUNT;

        /// <summary>
        /// All sensors count constant
        /// </summary>
        public static int SENSORS_COUNT = 6;

        /// <summary>
        /// Which Analyzer family does this data belong to.
        /// </summary>
        public override e_AnalyzerType Family { get { return e_AnalyzerType.K6; } }

        /// <summary>
        /// Returns true if the analyzer is Green Edition
        /// </summary>
        public override bool BeGreenEdition { get { return (configuration2 as K6Configuration2).InternalPrinterOff == 1; } }

        /// <summary>
        /// Get the alarms in a list.
        /// </summary>
        public override List<Alarm> AlarmsToList
        {
            get
            {
                List<Alarm> ret = new List<Alarm>();

                for (int i = 1; i <= _Alarms.Number.Length; i++)
                {
                    DataStructs.SINGLE_ALARM alarm = _Alarms.Number[i - 1];
                    ret.Add(new K6Alarm(i, alarm));
                }

                return ret;
            }
        }

        /// <summary>
        /// Maximum number of records the analyzer can store.
        /// </summary>
        public override int MaxRecordNumber { get { return K6Record.MAX_RECORD_NUMBER; } }

        /// <summary>
        /// Is used in the Deserializer.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋夐夙夒夋夙夘＞サ殀嵵峌崂岚岪岔岵岍嵼崦岅岮岼峃峈岺岣峅峇岬帢幃帞帾嶱峀崬怫徥徆徳徝徦徥徱徯徯徲徜", 62289), vComDataVersionT);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋夈夐夒夋夙夘＞サ價嵼崠岚岿岀峂岗岪岀岌岁峞峊峨岎峒峞峤峑岵岀", 62875), vComVersionSystemT);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋外夗夦夞夣声喪属喙'嗘嗝嗍噽唁嗈嗯圳嶤嶓嶋嶌巓巖峊巗崺峑帷崌嶠島岰巕嶏巏嶌巔崰崠崄崛峸", 60576), configuration0);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋外夗夦夞夣声喪属喙䡟囘夷夛外多夡夯夯夾失夻夸套", 58983), configuration2);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋外夗夦夜一愉夠嗘嗝嗍噽唁嗈嗯", 61022), configuration4);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋外夗夦夞太ＩＸ底囦夷夛外多夡夯夯夾失夻夸套", 62420), configuration5);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋外夗夦夞太ＩＸ挐囦夷夛外多夡夯夯夾失夻夸套", 63667), configuration6);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夋夙夕夒复夏．ズ圼噳嗚嗙噥ｶ収񙷔嶩嶓嶣嶟嶧崱嶪嶈帓巐嶎巃崅岕崂岝岁岈岋岄岌岍", 59241), _Alarms);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨夕百嗘嗝嗍噽唁嗈嗯圳嶤嶓嶋嶌巓巖", 62507), headers);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘲嘶噱噯喍噱啕嘼噏噢唀噼噪噫嚁唲嘰嗖嗌嗢噢嚑嗚嘦噓嗜嗶囏嶢崑崏嶕崜崋嶂彪崵峃岮峅峹崄峍崂峇峅崉峂峑", 59104), operators);
            info.AddValue(StringDecoder.Decode("月嘢嘢嗳嗷嗰嗷噔嗡噳噲嘰嘧噴嘯嗍嗕噥嘻双丨んミ匏噫嗖嗫噝嗰唁嗕噺噳嗘嗍嗚噰交囉嚜唻嚢噏嗒嗓嗆遟夥崂嶆喌崘嵿岀崎崿崄崺岝崚崖崷峴峸崔囑峰峞峴峀岣峨崥", 60765), infoService);
            SerializationFlavourAddition(info, ctxt);
        }

        /// <summary>
        /// Returns the hash of the data stored in the .asa file, without the option items that are not used by this analyzer.
        /// </summary>
        /// <returns></returns>
        public override int GetSerializationHash()
        {
            // we need to invalidate the unused option items, because if any unused option have a value an error will can occur from version to version
            K6AnalyzerData obj = Copy();
            obj.Configuration1 = null;
            obj.Configuration3 = null;
            obj.Configuration7 = null;

            obj.Calibration = null;
            obj.Maintenance = null;

            obj.RTC = null;

            return obj.GetHashCode();
        }

        /// <summary>
        /// Copy assign this object to a new instance.
        /// </summary>
        public K6AnalyzerData Copy()
        {

            K6AnalyzerData ret = new K6AnalyzerData()
            {
                configuration0 = this.configuration0?.Copy(),
                configuration1 = this.configuration1?.Copy(),
                configuration2 = this.configuration2?.Copy(),
                configuration3 = this.configuration3?.Copy(),
                configuration4 = this.configuration4?.Copy(),
                configuration5 = this.configuration5?.Copy(),
                configuration6 = this.configuration6?.Copy(),
                configuration7 = this.configuration7?.Copy(),
                _Alarms = this._Alarms?.Copy(),
                headers = this.headers?.Copy(),
                operators = this.operators?.Copy(),
                infoService = this.infoService?.Copy(),
                maintenance = this.maintenance?.Copy()
            };

            ret._Fuels.AddRange(this._Fuels);

            ret.sensors = new List<Sensor>();
            ret.sensors.AddRange(this.sensors?.ToArray() ?? new Sensor[0]);

            ret.languages = new List<AnalyzerLanguage>();
            ret.languages.AddRange(this.languages?.ToArray() ?? new AnalyzerLanguage[0]);

            return ret;
        }

        /// <summary>
        /// Returns true if the sensor at the given position is enabled.
        /// </summary>
        public override bool SensorEnabled(int id)
        {
            var k6Cnf5 = configuration5;

            if (k6Cnf5 == null)
                return false;

            if (id == Configuration5.GAS1_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 0)) != 0)
                return true;
            else if (id == Configuration5.GAS2_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 1)) != 0)
                return true;
            else if (id == Configuration5.GAS3_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 2)) != 0)
                return true;
            else if (id == Configuration5.GAS4_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 3)) != 0)
                return true;
            else if (id == Configuration5.GAS5_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 4)) != 0)
                return true;
            else if (id == Configuration5.GAS6_INDEX && k6Cnf5.GetTypeGas(id) != MEAS_TYPE_ENUM.TYPE_DUMMY && (Configuration2.GasPosition & (1 << 5)) != 0)
                return true;
            else if (id == K6Configuration5.GASNOx_INDEX)
            {
                // check if any NO2 sensor has NO switch on

                if (checkNO(Configuration5.GAS1_INDEX, 1 << 0) || checkNO(Configuration5.GAS2_INDEX, 1 << 1) || checkNO(Configuration5.GAS3_INDEX, 1 << 2) ||
                    checkNO(Configuration5.GAS4_INDEX, 1 << 3) || checkNO(Configuration5.GAS5_INDEX, 1 << 4) || checkNO(Configuration5.GAS6_INDEX, 1 << 5))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Use the builder for building a custom memory slot pattern.
        /// </summary>
        public override MemorySlotLib FromEmpty() { return Record.FromEmpty(e_AnalyzerType.K6, 0); }

        /// <summary>
        /// Constructs the protocol message with the reports, which is used to update the device.
        /// </summary>
        public override byte[] ReportListGet(bool pitot)
        {
            List<byte> list = new List<byte>();

            foreach (byte val in configuration6.ReportList)
            {
                switch (val)
                {
                    case (byte)36:
                        if (pitot) list.Add(val);
                        else list.Add((byte)255);
                        break;
                    default:
                        list.Add(val);
                        break;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns the calculation analyses fetched from the current setup (or empty device data object).
        /// These are the only supported set for the current Analyzer configuration.
        /// </summary>
        public override byte[] AnalysesListAll
        {
            get
            {
                return configuration6.AnalysisList;
            }
        }

        public override byte[] AnalysisListGet(out int nonDummyCount)
        {
            return K6DataStructsFunctions.ReportsListGet(AnalysesListAll, out nonDummyCount);
        }
    }
}
