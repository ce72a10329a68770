/*
 * Turns K1 analyzer data into XML report documents, either from a list of stored memory records or
 * from a live data output. Each entry point builds the whole XDocument up front and returns a
 * delegate over it; calling the delegate with a non-blank file name saves the document there, and
 * every call returns the XML text. GetMemoryRoot writes one record's header, auxiliary values and
 * samples, GetMemoryChild writes one sample's measures, and GetAuxChildren writes auxiliary
 * values, all labelled through the shared strings manager and the language manager.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;
using MITEVEX.Utility.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Xsl;
using MITEVEX.VCom;
using EllaLio.Core.Data.Utils;
using System.Runtime.CompilerServices;
using MITEVEX.Lang.Core;
using MITEVEX.Lang;

namespace EllaLio.Core.K1.Report
{
	public class K1SdkConsoleXmlSaver
	{
		static K1ReportStringsManager strMan = new K1ReportStringsManager();

		internal static Func<string, string> GetXmlSaveDelegate(AnalyzerData ad, List<MemorySlotLib> mem)
		{
			XDocument paramRoot = new XDocument(new XDeclaration("1.0", "utf-8", null));
			// With a null or empty list the document holds only the declaration and no root
			// element. Every list item must be a K1Memory and ad a K1AnalyzerData, because the
			// casts below throw otherwise.
			if (mem != null)
			{
				if (mem.Count > 0)
				{
					XElement memoriesElement = new XElement("MEMORIES", new XAttribute("Version", LibConstants.LIB_VERSION + (LibConstants.BETA_VERSION ? (" " + LibConstants.BETA_VERSION_INFO) : "")));
					paramRoot.Add(memoriesElement);
					foreach (K1Memory k1Mem in mem)
					{
						memoriesElement.Add(GetMemoryRoot(k1Mem, (K1AnalyzerData)ad));
					}
				}
			}
			return
			  delegate (string filename)
			  {
				  // A null or blank name skips saving; the text is returned either way, and since
				  // the document is built once, repeated calls give the same content.
				  if (!String.IsNullOrWhiteSpace(filename))
				  {
					  paramRoot.Save(filename);
				  }
				  return paramRoot.ToString();
			  };
		}

		internal static Func<string, string> GetXmlSaveDelegate(DataOutput dataOutput)
		{
			// The as cast yields null for any other output type, which then fails in the loop
			// below, so a K1DataOutput is required.
			K1DataOutput k1DataOutput = dataOutput as K1DataOutput;
			XDocument paramRoot = new XDocument(new XDeclaration("1.0", "utf-8", null));
			XElement dataElement = new XElement(MyStrings.BOARDDATA_STRING, new XAttribute("Version", LibConstants.LIB_VERSION + (LibConstants.BETA_VERSION ? (" " + LibConstants.BETA_VERSION_INFO) : "")));
			paramRoot.Add(dataElement);
			// Live values are wrapped in an analysis record stamped with the current time so they
			// go through the same sample writer as stored records; AnalysisMeasures must hold at
			// least 32 entries, one per measure slot copied below.
			K1DataStructs.ANALYSIS analysisData = new K1DataStructs.ANALYSIS()
			{
				timeDate = K1DataStructs.TIMEDATE.FromDateTime(DateTime.Now),
				measures = new K1DataStructs.EEREP[32]
			};
			for (int i = 0; i < analysisData.measures.Length; i++)
			{
				analysisData.measures[i] = k1DataOutput.AnalysisMeasures[i].Instance;
			}
			K1MemorySample sample = new K1MemorySample(analysisData, 1);
			// The analyzer comes from AnalyzerDataProvider, not from a parameter, and addAux is
			// true so the sample also gets a number and the auxiliary values.
			XElement analysis = GetMemoryChild(k1DataOutput.AuxMeasures, sample, AnalyzerDataProvider.AnalyzerData as K1AnalyzerData, true);
			dataElement.Add(analysis);
			return
			  delegate (string filename)
			  {
				  if (!String.IsNullOrWhiteSpace(filename))
				  {
					  paramRoot.Save(filename);
				  }
				  return paramRoot.ToString();
			  };
		}

		private static XElement GetMemoryRoot(K1Memory mem, K1AnalyzerData idal)
		{
			K1DataStructs.EEPCONFIGURATION conf = idal.K1Configuration.Instance;

			XElement root = new XElement("MEMORY");

			root.Add(new XElement("NUMBER", mem.Number, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Reports_RecordNumb])));
			root.Add(new XElement("MODEL", HexUtils.GetString4Class(conf.dealer.model), new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Reports_AnalyserModel])));
			root.Add(new XElement("SERIAL", conf.dealer.snInstrument, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Reports_AnalyserSN])));

			root.Add(new XElement("PERFORMANCE", mem.Conditions.Altitude, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Reports_AltitudeM]), new XAttribute("Unit", K1DataStructsFunctions.MU(conf.analysisUser.unit[(int)ANALYSIS_INDEX.ANA_INDEX_ALTITUDE]))));
			root.Add(new XElement("RH", mem.Conditions.RHair, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Reports_RH]), new XAttribute("Unit", "%")));
			// The fuel element is written only when the record's fuel number resolves to a fuel.
			FuelLib fuel = idal.FuelByNumber((byte)mem.Conditions.combustible);
			if (fuel != null)
			{
				root.Add(new XElement("COMBUSTIBLE", fuel.Name, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Gen_Fuel])));
			}
			foreach (var child in GetAuxChildren(mem.Instance.analysisAux, idal))
			{
				root.Add(child);
			}

			int rCount = mem.Samples.Count();
			// Push the samples at the end, if there is any
			if (rCount > 0)
			{
				XElement samples = new XElement("SAMPLES");
				root.Add(samples);
				foreach (K1MemorySample ms in mem.Samples)
				{
					XElement child = GetMemoryChild(mem.AuxiliaryMeasures, ms, idal, true);
					if (child != null)
					{
						samples.Add(child);
					}
				}
				// The average sample, when present, is appended after the individual samples
				// inside the same SAMPLES element.
				if (mem.SampleAvg != null)
				{
					XElement child = GetMemoryChild(mem.AuxiliaryMeasures, mem.SampleAvg, idal, true);
					if (child != null)
					{
						samples.Add(child);
					}
				}
			}
			return root;
		}

		private static XElement GetMemoryChild(K1DataStructs.EEREP[] aux, K1MemorySample sample, K1AnalyzerData idal, bool addAux = false)
		{
			XElement SampleElement = new XElement("SAMPLE");
			if (addAux)
			{
				// The average sample is numbered "A" instead of its ANALYSIS_AVG value.
				if (sample.Number != MemorySlotSampleLib.ANALYSIS_AVG)
				{
					SampleElement.Add(new XElement("NUMBER", sample.Number, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Gen_Sample])));
				}
				else
				{
					SampleElement.Add(new XElement("NUMBER", "A", new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Gen_Sample])));
				}
			}
			SampleElement.Add(new XElement("DATE", sample.Date, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Gen_Date])));
			SampleElement.Add(new XElement("TIME", sample.Time, new XAttribute("Name", LanguageManager.Instance[LanguagesEnums.P_Gen_Time])));
			// The bound is inclusive, so codes 0 through MEASURE_STACK_CO_MAX are written; a
			// measure whose Type is 0 is treated as absent and skipped.
			for (byte j = 0; j <= (byte)MeasureCode.MEASURE_STACK_CO_MAX; j++)
			{
				EERep eeRep = new EERep(ref sample.Measures[j]);
				if (eeRep.Type != 0)
				{
					SampleElement.Add(new XElement(strMan.GetTag(j),
													eeRep.ToString(),
													new XAttribute("Name", strMan.GetLabel(j, null, idal.Sensors, idal)),
													new XAttribute("Unit", strMan.GetMU(j, null, idal))));
				}
			}
			if (addAux)
			{
				foreach (var child in GetAuxChildren(aux, idal))
				{
					SampleElement.Add(child);
				}
			}
			return SampleElement;
		}

		private static List<XElement> GetAuxChildren(K1DataStructs.EEREP[] aux, AnalyzerData idal)
		{
			List<XElement> ret = new List<XElement>();
			// Covers auxiliary slots from ANA_AUX_SOOT1 up to but not including ANA_AUX_OTHER1; a
			// slot is skipped when its Type is 0 or when the strings manager gives it no tag.
			for (int i = (byte)ANALYSIS_AUX.ANA_AUX_SOOT1; i < (byte)ANALYSIS_AUX.ANA_AUX_OTHER1; i++)
			{
				EERep eeRep = new EERep(ref aux[i]);
				if (eeRep.Type == 0)
				{
					continue;
				}
				string myTag = strMan.GetAuxNameTag((AuxiliaryIndex)(byte)(i));
				if (String.IsNullOrEmpty(myTag))
				{
					continue;
				}
				string auxName = strMan.GetAuxLabel((AuxiliaryIndex)(byte)(i));
				string unit = strMan.GetAuxMU((AuxiliaryIndex)(byte)(i), idal);
				XElement child = new XElement(myTag,
								eeRep.ToString(),
								new XAttribute("Name", auxName),
								new XAttribute("Unit", unit));
				ret.Add(child);
			}
			return ret;
		}
	}
}
