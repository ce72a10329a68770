/*
 * Builds XML reports for the analyzer: one overload turns a list of memory slots into a Memory
 * document, the other turns a single output reading into a Current document. Both build the whole
 * document at once, starting with a declaration and a root that carries a ver attribute, and
 * return a function that can write the finished document to a file and always returns its
 * serialized text. AddXmlConsoleN emits one Sample element per slot with appliance, client, burner
 * and ambient fields, nests per-sample nodes built by AddXmlConsoleS, and then adds plant
 * measures. AddXmlConsoleS emits the date, time and numbered measures of one sample. Labels,
 * values and units come from one shared strings manager and the language manager.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K6.Data.Analyzer;
using EllaLio.Core.Report;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K6.Report
{
    /// <summary>
    /// Every member is static, so callers need no instance and use the two internal Save overloads.
    /// </summary>
    public class K6SdkConsoleXmlSaver
    {
        /// <summary>
        /// Shared by both builders for measure tags, values, labels and units and for binding plant
        /// measures; being static, one instance serves every call.
        /// </summary>
        static K6ReportStringsManager _reportStringsManager = new K6ReportStringsManager();

        /// <summary>
        /// Builds the memory report from ad and the slot list. A null or empty sl yields only the
        /// declaration and an empty Memory root. Each slot is cast to Record, so an element that is
        /// not a Record throws InvalidCastException, while a null element casts to null and is
        /// skipped by the builder's null check.
        /// </summary>
        internal static Func<string, String> Save(AnalyzerData ad, List<MemorySlotLib> sl)
        {
            //
            // Create XML document
            //
            XmlDocument xDoc = new XmlDocument();

            //
            // XML declaration
            //
            XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            // The declaration must come before the root, and XmlDocument.Save writes the file in
            // the encoding it names.
            xDoc.AppendChild(xDecl);

            //
            // Root node
            //
            XmlElement memoryElement = xDoc.CreateElement("Memory");
            XmlNode rootNode = memoryElement;
            XmlAttribute rootAttr = xDoc.CreateAttribute("ver");
            rootAttr.Value = "1.023"; // "1.0"; for 1.0.23 support both new and old android
            // In beta builds the version gains a suffix, so "1.023" becomes "1.023-e".
            if (LibConstants.BETA_VERSION)
                rootAttr.Value += "-e";
            rootNode.Attributes.SetNamedItem(rootAttr);
            xDoc.AppendChild(memoryElement);

            //
            // HEADER e DUMP
            //
            if (sl != null)
            {
                //
                // DUMP
                //
                if (sl.Count > 0)
                {
                    foreach (MemorySlotLib msl in sl)
                    {
                        // Returns null when ad or its Configuration2 is missing, in which case
                        // this slot adds nothing.
                        XmlNode sampleNode = AddXmlConsoleN(xDoc, memoryElement, (Record)msl, ad);
                        // The builder has already attached the node to memoryElement; appending it
                        // again moves it to the last position, which it already holds, so each
                        // slot appears once and in list order.
                        if (sampleNode != null)
                            memoryElement.AppendChild(sampleNode);
                    }
                }
            }

            // Building happens now and saving later: each call of the returned function writes the
            // file only for a non-blank name and returns OuterXml either way, so passing null or
            // whitespace just gets the text. The lambda keeps xDoc alive, and repeated calls
            // serialize the same document.
            return new Func<string, string>((filename) =>
            {
                // Save the XML file
                if (!string.IsNullOrWhiteSpace(filename)) xDoc.Save(filename);

                // Return the serialized string
                return xDoc.OuterXml;
            });
        }

        /// <summary>
        /// Builds the single-reading report. dataOutput must not be null, since its Analysis is
        /// read right away. The fuel and analyzer settings used for the sample come from
        /// AnalyzerDataProvider.AnalyzerData, not from dataOutput.
        /// </summary>
        internal static Func<string, string> Save(DataOutput dataOutput)
        {
            //
            // Create XML document
            //
            XmlDocument xDoc = new XmlDocument();

            //
            // XML declaration
            //
            XmlDeclaration xDecl = xDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xDoc.AppendChild(xDecl);

            //
            // Root node
            //
            XmlElement OutputElement = xDoc.CreateElement("Current");
            XmlNode rootNode = OutputElement;
            XmlAttribute rootAttr = xDoc.CreateAttribute("ver");
            // The Current report carries "1.0", or "1.0-e" in beta builds, separate from the
            // version of the Memory report.
            rootAttr.Value = "1.0";
            if (LibConstants.BETA_VERSION)
                rootAttr.Value += "-e";
            rootNode.Attributes.SetNamedItem(rootAttr);
            xDoc.AppendChild(OutputElement);

            //
            // HEADER e DUMP
            //
            K6Sample smpl = new K6Sample(new byte[1024]);
            // Only Analysis and Calculation are taken from dataOutput; every other field of the
            // sample comes from the newly allocated buffer.
            smpl.Analysis = dataOutput.Analysis;
            smpl.Calculation = dataOutput.Calculation;
            // Ottengo le misure
            using (K6ReportManager krm = new K6ReportManager())
            {
                // Passing true leaves out the per-sample Number element. The "as Fuel" cast gives
                // null if the current fuel is of another type. With xDoc and smpl both non-null
                // the builder always returns a node, so the append below needs no null check.
                XmlNode sampleNode = AddXmlConsoleS(xDoc, smpl,
                    AnalyzerDataProvider.AnalyzerData.FuelCurrent as Fuel,
                    AnalyzerDataProvider.AnalyzerData, true);
                OutputElement.AppendChild(sampleNode);
            }

            return new Func<string, string>((filename) =>
            {
                // Save the XML file
                if (!string.IsNullOrWhiteSpace(filename)) xDoc.Save(filename);

                // Return the serialized string
                return xDoc.OuterXml;
            });
        }

        #region Private methods

        /// <summary>
        /// Builds the Sample element for one memory slot and attaches it to rootNode before filling
        /// it. Returns null and adds nothing when xDoc, ms, ad or ad.Configuration2 is null. Each
        /// field element gets a TAG_UOM attribute holding a localized label; text is added only for
        /// non-empty strings, so a blank field still yields an empty element with its label.
        /// </summary>
        private static XmlNode AddXmlConsoleN(XmlDocument xDoc, XmlNode rootNode, Record ms, AnalyzerData ad)
        {
            XmlNode main = null;
            if ((xDoc != null) && (ms != null) && (ad != null) && (ad.Configuration2 != null))
            {
                //
                // Sample
                //
                XmlElement SampleElem = xDoc.CreateElement(XMLReport.TAG_SAMPLE);
                XmlNode snn = SampleElem;
                rootNode.AppendChild(SampleElem);

                XmlElement Number = xDoc.CreateElement(ReportStringsManager.TAG_NUMBER);
                Number.AppendChild(xDoc.CreateTextNode(ms.Number.ToString()));
                XmlAttribute Number_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Number_UM.Value = LanguageManager.Instance[260, false];
                Number.Attributes.SetNamedItem(Number_UM);
                snn.AppendChild(Number);

                XmlElement Model = xDoc.CreateElement("ApplianceModel");
                // Model and serial number come from the analyzer configuration, not from the slot,
                // so every slot in one report shows the same values.
                if (!string.IsNullOrEmpty(ad.Configuration2.Model)) Model.AppendChild(xDoc.CreateTextNode(ad.Configuration2.Model));
                XmlAttribute Model_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Model_UM.Value = LanguageManager.Instance[487, false];
                Model.Attributes.SetNamedItem(Model_UM);
                snn.AppendChild(Model);

                XmlElement Sn = xDoc.CreateElement("ApplianceSN");
                if (!string.IsNullOrEmpty(ad.Configuration2.Sernum)) Sn.AppendChild(xDoc.CreateTextNode(ad.Configuration2.Sernum));
                XmlAttribute Sn_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Sn_UM.Value = LanguageManager.Instance[123, false];
                Sn.Attributes.SetNamedItem(Sn_UM);
                snn.AppendChild(Sn);

                XmlElement Client = xDoc.CreateElement("ClientName");
                if (!string.IsNullOrEmpty(ms.Client)) Client.AppendChild(xDoc.CreateTextNode(ms.Client));
                XmlAttribute Client_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Client_UM.Value = LanguageManager.Instance[262, false];
                Client.Attributes.SetNamedItem(Client_UM);
                snn.AppendChild(Client);

                XmlElement ClientAddr1 = xDoc.CreateElement("ClientAddressFirstLine");
                if (!string.IsNullOrEmpty(ms.ClientAddr1)) ClientAddr1.AppendChild(xDoc.CreateTextNode(ms.ClientAddr1));
                XmlAttribute ClientAddr1_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                ClientAddr1_UM.Value = LanguageManager.Instance[268, false];
                ClientAddr1.Attributes.SetNamedItem(ClientAddr1_UM);
                snn.AppendChild(ClientAddr1);

                XmlElement ClientAddr2 = xDoc.CreateElement("ClientAddressSecondLine");
                if (!string.IsNullOrEmpty(ms.ClientAddr2)) ClientAddr2.AppendChild(xDoc.CreateTextNode(ms.ClientAddr2));
                XmlAttribute ClientAddr2_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                // The second and third address lines carry an empty label, unlike the first line.
                ClientAddr2_UM.Value = "";
                ClientAddr2.Attributes.SetNamedItem(ClientAddr2_UM);
                snn.AppendChild(ClientAddr2);

                XmlElement ClientAddr3 = xDoc.CreateElement("ClientAddressThirdLine");
                if (!string.IsNullOrEmpty(ms.ClientAddr3)) ClientAddr3.AppendChild(xDoc.CreateTextNode(ms.ClientAddr3));
                XmlAttribute ClientAddr3_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                ClientAddr3_UM.Value = "";
                ClientAddr3.Attributes.SetNamedItem(ClientAddr3_UM);
                snn.AppendChild(ClientAddr3);

                XmlElement ClientTel = xDoc.CreateElement(ReportStringsManager.TAG_CLIENT_PHONE);
                if (!string.IsNullOrEmpty(ms.ClientTel)) ClientTel.AppendChild(xDoc.CreateTextNode(ms.ClientTel));
                XmlAttribute ClientTel_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                ClientTel_UM.Value = LanguageManager.Instance[269, false];
                ClientTel.Attributes.SetNamedItem(ClientTel_UM);
                snn.AppendChild(ClientTel);

                XmlElement Burner = xDoc.CreateElement(ReportStringsManager.TAG_BURNER);
                if (!string.IsNullOrEmpty(ms.Burner)) Burner.AppendChild(xDoc.CreateTextNode(ms.Burner));
                XmlAttribute Burner_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Burner_UM.Value = LanguageManager.Instance[263, false];
                Burner.Attributes.SetNamedItem(Burner_UM);
                snn.AppendChild(Burner);

                XmlElement BurnerAddr1 = xDoc.CreateElement("BurnerAddressFirstLine");
                if (!string.IsNullOrEmpty(ms.BurnerAddr1)) BurnerAddr1.AppendChild(xDoc.CreateTextNode(ms.BurnerAddr1));
                XmlAttribute BurnerAddr1_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                BurnerAddr1_UM.Value = LanguageManager.Instance[270, false];
                BurnerAddr1.Attributes.SetNamedItem(BurnerAddr1_UM);
                snn.AppendChild(BurnerAddr1);

                XmlElement BurnerAddr2 = xDoc.CreateElement("BurnerAddressSecondLine");
                if (!string.IsNullOrEmpty(ms.BurnerAddr2)) BurnerAddr2.AppendChild(xDoc.CreateTextNode(ms.BurnerAddr2));
                XmlAttribute BurnerAddr2_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                BurnerAddr2_UM.Value = "";
                BurnerAddr2.Attributes.SetNamedItem(BurnerAddr2_UM);
                snn.AppendChild(BurnerAddr2);

                XmlElement BurnerAddr3 = xDoc.CreateElement("BurnerAddressThirdLine");
                if (!string.IsNullOrEmpty(ms.BurnerAddr3)) BurnerAddr3.AppendChild(xDoc.CreateTextNode(ms.BurnerAddr3));
                XmlAttribute BurnerAddr3_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                BurnerAddr3_UM.Value = "";
                BurnerAddr3.Attributes.SetNamedItem(BurnerAddr3_UM);
                snn.AppendChild(BurnerAddr3);

                XmlElement BurnerTel = xDoc.CreateElement(ReportStringsManager.TAG_BURNER_PHONE);
                if (!string.IsNullOrEmpty(ms.BurnerTel)) BurnerTel.AppendChild(xDoc.CreateTextNode(ms.BurnerTel));
                XmlAttribute BurnerTel_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                BurnerTel_UM.Value = LanguageManager.Instance[271, false];
                BurnerTel.Attributes.SetNamedItem(BurnerTel_UM);
                snn.AppendChild(BurnerTel);

                XmlElement Operator = xDoc.CreateElement(ReportStringsManager.TAG_OPERATOR);
                if (!string.IsNullOrEmpty(ms.Operator)) Operator.AppendChild(xDoc.CreateTextNode(ms.Operator));
                XmlAttribute Operator_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Operator_UM.Value = LanguageManager.Instance[265, false];
                Operator.Attributes.SetNamedItem(Operator_UM);
                snn.AppendChild(Operator);

                XmlElement Altitude = xDoc.CreateElement("Altitude");
                // The altitude is converted to ad.AltitudeUnit, and the w_uom attribute states
                // that unit's text so readers know the scale of the number.
                Altitude.AppendChild(xDoc.CreateTextNode(ms.AltitudeGet(ad.AltitudeUnit).ToString()));
                XmlAttribute Altitude_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Altitude_UM.Value = LanguageManager.Instance[266, false];
                Altitude.Attributes.SetNamedItem(Altitude_UM);
                XmlAttribute Altitude_Value = xDoc.CreateAttribute("w_uom");
                Altitude_Value.Value = ad.AltitudeUnitS;
                Altitude.Attributes.SetNamedItem(Altitude_Value);
                snn.AppendChild(Altitude);

                XmlElement RHAir = xDoc.CreateElement("RHAir");
                RHAir.AppendChild(xDoc.CreateTextNode(ms.RHAir.ToString()));
                XmlAttribute RHAir_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                RHAir_UM.Value = LanguageManager.Instance[267, false];
                RHAir.Attributes.SetNamedItem(RHAir_UM);
                XmlAttribute RHAir_Value = xDoc.CreateAttribute("w_uom");
                // RHAir is written from ms.RHAir as stored, with a fixed "%" unit.
                RHAir_Value.Value = "%";
                RHAir.Attributes.SetNamedItem(RHAir_Value);
                snn.AppendChild(RHAir);

                // The fuel is looked up by the slot's index. If none is found or it is not a Fuel,
                // FuelAlias stays empty and every sample of the slot is skipped below.
                Fuel currentFuel = ad.FuelByNumber(ms.FuelIndex) as Fuel;
                XmlElement FuelAlias = xDoc.CreateElement("FuelAlias");
                if (currentFuel != null) FuelAlias.AppendChild(xDoc.CreateTextNode(currentFuel.Name));
                XmlAttribute Fuel_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Fuel_UM.Value = LanguageManager.Instance[264, false];
                FuelAlias.Attributes.SetNamedItem(Fuel_UM);
                snn.AppendChild(FuelAlias);

                //
                // Samples
                //
                if (ms.Samples != null)
                {
                    // A Samples container is emitted only for a non-empty list, and it can still
                    // end up with no children when currentFuel is null.
                    if (ms.Samples.Count > 0)
                    {
                        XmlNode smpsn = xDoc.CreateElement("Samples");
                        snn.AppendChild(smpsn);

                        // Sample node
                        foreach (Sample smpl in ms.Samples)
                        {
                            if (currentFuel != null)
                            {
                                // Passing false keeps each sample's Number element, which reads
                                // "Avg" for the averaged entry.
                                XmlNode ssn = AddXmlConsoleS(xDoc, smpl, currentFuel, ad, false);
                                if (ssn != null) smpsn.AppendChild(ssn);
                            }
                        }
                    }
                }

                // Measurements
                ReportData rd = new ReportData(LanguageManager.Instance.Culture.Name, ms);
                // Plant measures are bound from the slot using the analyzer's Configuration5, its
                // analysis setting and the altitude unit, then written by XMLReport with snn as
                // the parent, after the Samples block in document order.
                _reportStringsManager.BindPlantMeasures(ms, rd, ad.Configuration5, ad.Configuration2.Analysis, ad.AltitudeUnit);
                XMLReport.Instance.AddPlantMeasures(rd, xDoc, snn);

                //
                // Root node
                //
                main = snn;
            }
            return main;
        }

        /// <summary>
        /// Builds a detached Sample element for one reading, and the caller attaches it. Returns
        /// null only when xDoc or smpl is null. ad is used without a check, so it must be non-null.
        /// When calculatedFuel is true the Number element is left out, as in the single-reading
        /// report.
        /// </summary>
        private static XmlNode AddXmlConsoleS(XmlDocument xDoc, Sample smpl, Fuel currentFuel, AnalyzerData ad, bool calculatedFuel)
        {
            XmlNode main = null;
            if ((xDoc != null) && (smpl != null))
            {
                //
                // Sample
                //
                XmlElement Sample = xDoc.CreateElement("Sample");
                XmlNode sn = Sample;

                if (!calculatedFuel)
                {
                    XmlElement Number = xDoc.CreateElement(ReportStringsManager.TAG_NUMBER);
                    // The averaged entry is marked by a reserved number and printed as "Avg"
                    // instead of that number.
                    if (smpl.Number == MemorySlotSampleLib.ANALYSIS_AVG)
                        Number.AppendChild(xDoc.CreateTextNode("Avg"));
                    else
                        Number.AppendChild(xDoc.CreateTextNode(smpl.Number.ToString()));
                    XmlAttribute Number_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                    Number_UM.Value = LanguageManager.Instance[273, false];
                    Number.Attributes.SetNamedItem(Number_UM);
                    sn.AppendChild(Number);
                }

                XmlElement Date = xDoc.CreateElement("Date");
                // Date and Time are written as the sample's own strings, with no reformatting
                // here.
                Date.AppendChild(xDoc.CreateTextNode(smpl.Date));
                XmlAttribute Date_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Date_UM.Value = LanguageManager.Instance[261, false];
                Date.Attributes.SetNamedItem(Date_UM);
                sn.AppendChild(Date);

                XmlElement Time = xDoc.CreateElement("Time");
                Time.AppendChild(xDoc.CreateTextNode(smpl.Time));
                XmlAttribute Time_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                Time_UM.Value = LanguageManager.Instance[272, false];
                Time.Attributes.SetNamedItem(Time_UM);
                sn.AppendChild(Time);

                //
                // Measures
                //
                byte kmz = 1;
                // Measure ids run from 1 through 57, one element each, in id order. The element
                // name comes from GetTag, so a tag that is not a valid XML name makes
                // CreateElement throw.
                while (kmz < 58)
                {
                    XmlNode mmn = xDoc.CreateElement(_reportStringsManager.GetTag(kmz));
                    bool isMagnitude;
                    mmn.AppendChild(xDoc.CreateTextNode(_reportStringsManager.GetValue(
                        kmz, smpl, currentFuel, ad.Configuration5, out isMagnitude)));

                    XmlAttribute mm_UM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM);
                    // The label depends on the configuration and the sensors, so the same id can
                    // carry different labels on different analyzers.
                    mm_UM.Value = _reportStringsManager.GetLabel(kmz, ad.Configuration5, ad.Sensors);
                    mmn.Attributes.SetNamedItem(mm_UM);

                    XmlAttribute mm_UMM = xDoc.CreateAttribute(ReportStringsManager.TAG_UOM_VALUE);
                    mm_UMM.Value = _reportStringsManager.GetMU(kmz, ad.Configuration5);
                    // The unit attribute is added only when GetMU returns text, so a measure
                    // without a unit carries only its label.
                    if (!string.IsNullOrEmpty(mm_UMM.Value))
                        mmn.Attributes.SetNamedItem(mm_UMM);

                    sn.AppendChild(mmn);
                    kmz++;
                }

                //
                // root
                //
                main = sn;
            }
            return main;
        }

        #endregion
    }
}
