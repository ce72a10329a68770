/*
 * Builds XML documents that describe either a set of analyzer memory slots or a single data
 * output, and returns a closure that writes the finished document to a file when given a path and
 * returns its serialized text. Both entry points start the same way: a UTF-8 declaration, then a
 * root element whose xmlns value gets a "-BETA" suffix when LibConstants.BETA_VERSION is set.
 * CreateMemorySlotsSaver turns each record into a node through CreateRecordNode, which calls
 * CreateSampleNode for each of the record's samples. CreateDataOutputSaver wraps the output's
 * analysis and calculation in a K0Sample and emits one sample node for it. The static
 * reportStrings instance is shared by every call and supplies the channel tags, values, labels and
 * units, and it binds the plant measures.
 */
using System;
using System.Xml;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K0.Data.Analyzer;
using EllaLio.Core.Report;
using System.Collections.Generic;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.K0.Report
{
    public class K0SdkConsoleXmlSaver
    {
        /// <summary>
        /// Created once when the class is first used and shared by both saver paths.
        /// CreateSampleNode reads per-channel text from it, and CreateRecordNode uses it to bind
        /// plant measures before they are written.
        /// </summary>
        private static K0ReportStringsManager reportStrings = new K0ReportStringsManager();

        /// <summary>
        /// The whole document is built eagerly, before the closure is returned, so calling the
        /// closure only saves and serializes it. A null or empty list gives a root element with no
        /// children. Records that CreateRecordNode rejects are dropped without error. If
        /// analyzerData or its Configuration2 is null, every record is rejected and the root stays
        /// empty.
        /// </summary>
        internal static Func<string, string> CreateMemorySlotsSaver(AnalyzerData analyzerData, List<MemorySlotLib> memorySlots)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "UTF-8", null);
            document.AppendChild(declaration);
            XmlNode root = document.CreateElement("C02AnalyzerData");
            XmlAttribute xmlns = document.CreateAttribute("xmlns");
            xmlns.Value = "http://www.cydania.com/AA";
            // Consumers that match elements by namespace must expect the suffixed value in beta
            // builds, because the same flag changes the root namespace in both savers.
            if (LibConstants.BETA_VERSION)
            {
                xmlns.Value += "-BETA";
            }

            root.Attributes.SetNamedItem(xmlns);
            document.AppendChild(root);
            if (memorySlots != null && memorySlots.Count > 0)
            {
                // The list is typed as MemorySlotLib but each element is treated as a Record, so
                // that conversion happens per element at runtime.
                foreach (Record record in memorySlots)
                {
                    XmlNode recordNode = CreateRecordNode(document, root, record, analyzerData);
                    if (recordNode != null)
                    {
                        // CreateRecordNode has already attached the node to root. Appending it
                        // again to the same parent moves it to the end, so each accepted record
                        // still appears exactly once, in list order.
                        root.AppendChild(recordNode);
                    }
                }
            }

            // The closure holds the only reference to the document. A null, empty or whitespace
            // path skips the file write, and the XML text is returned in every case. Exceptions
            // from Save reach whoever calls the closure.
            return path => {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    document.Save(path);
                }

                return document.OuterXml;
            };
        }

        /// <summary>
        /// Fuel and analyzer settings come from the global AnalyzerDataProvider.AnalyzerData and
        /// not from a parameter. If its current fuel is not a Fuel, the cast yields null, which is
        /// passed on to CreateSampleNode. dataOutput itself must not be null, because its
        /// properties are read directly.
        /// </summary>
        internal static Func<string, string> CreateDataOutputSaver(DataOutput dataOutput)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "UTF-8", null);
            document.AppendChild(declaration);
            XmlNode root = document.CreateElement("DataOutput");
            XmlAttribute xmlns = document.CreateAttribute("xmlns");
            xmlns.Value = "http://www.cydania.com/AA";
            if (LibConstants.BETA_VERSION)
            {
                xmlns.Value += "-BETA";
            }

            root.Attributes.SetNamedItem(xmlns);
            document.AppendChild(root);
            // Only Analysis and Calculation are assigned from dataOutput. Anything else the
            // channel values read from the sample comes from the freshly created buffer.
            K0Sample sample = new K0Sample(new byte[1024]);
            sample.Analysis = dataOutput.Analysis;
            sample.Calculation = dataOutput.Calculation;
            // The manager exists only while the sample node is built and is disposed afterwards,
            // even if building throws.
            using (new K0ReportManager())
            {
                // Passing true for singleSample leaves out the General_Analysis element. The
                // result is never null here, because neither the document nor the sample is null.
                XmlNode sampleNode = CreateSampleNode(document, sample, AnalyzerDataProvider.AnalyzerData.FuelCurrent as Fuel, AnalyzerDataProvider.AnalyzerData,
                    true);
                root.AppendChild(sampleNode);
            }

            return path => {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    document.Save(path);
                }

                return document.OuterXml;
            };
        }

        /// <summary>
        /// Returns null when any required input is missing. Otherwise it builds a CagMemory element
        /// whose children always come in a fixed order: number, model, serial number, client
        /// fields, burner fields, operator, altitude, pressure, fuel, samples and then plant
        /// measures. Each text field's element and its localized name attribute are always written.
        /// Text is added only when the source string is non-empty, so readers get empty elements
        /// rather than missing ones.
        /// </summary>
        private static XmlNode CreateRecordNode(XmlDocument document, XmlNode parent, Record record, AnalyzerData analyzerData)
        {
            if (document == null || record == null || analyzerData == null || analyzerData.Configuration2 == null)
            {
                return null;
            }

            XmlNode recordNode = document.CreateElement("CagMemory");
            // The node is attached to parent here, before it is returned. The caller's second
            // append only moves it.
            parent.AppendChild(recordNode);
            XmlNode number = document.CreateElement(ReportStringsManager.TAG_NUMBER);
            number.AppendChild(document.CreateTextNode(record.Number.ToString()));
            XmlAttribute numberName = document.CreateAttribute("name");
            numberName.Value = LanguageManager.Instance[260, false];
            number.Attributes.SetNamedItem(numberName);
            recordNode.AppendChild(number);
            // Model and serial number come from the analyzer configuration, not from the record,
            // so every record in one document carries the same values.
            XmlNode model = document.CreateElement("General_Instrument_Model");
            if (!string.IsNullOrEmpty(analyzerData.Configuration2.Model))
            {
                model.AppendChild(document.CreateTextNode(analyzerData.Configuration2.Model));
            }

            XmlAttribute modelName = document.CreateAttribute("name");
            modelName.Value = LanguageManager.Instance[487, false];
            model.Attributes.SetNamedItem(modelName);
            recordNode.AppendChild(model);
            XmlNode serialNumber = document.CreateElement("General_SerialNumber");
            if (!string.IsNullOrEmpty(analyzerData.Configuration2.Sernum))
            {
                serialNumber.AppendChild(document.CreateTextNode(analyzerData.Configuration2.Sernum));
            }

            XmlAttribute serialNumberName = document.CreateAttribute("name");
            serialNumberName.Value = LanguageManager.Instance[123, false];
            serialNumber.Attributes.SetNamedItem(serialNumberName);
            recordNode.AppendChild(serialNumber);
            XmlNode client = document.CreateElement("General_Client");
            if (!string.IsNullOrEmpty(record.Client))
            {
                client.AppendChild(document.CreateTextNode(record.Client));
            }

            XmlAttribute clientName = document.CreateAttribute("name");
            clientName.Value = LanguageManager.Instance[262, false];
            client.Attributes.SetNamedItem(clientName);
            recordNode.AppendChild(client);
            XmlNode clientAddress1 = document.CreateElement("General_ClientAddress1");
            if (!string.IsNullOrEmpty(record.ClientAddr1))
            {
                clientAddress1.AppendChild(document.CreateTextNode(record.ClientAddr1));
            }

            XmlAttribute clientAddress1Name = document.CreateAttribute("name");
            clientAddress1Name.Value = LanguageManager.Instance[268, false];
            clientAddress1.Attributes.SetNamedItem(clientAddress1Name);
            recordNode.AppendChild(clientAddress1);
            XmlNode clientAddress2 = document.CreateElement("General_ClientAddress2");
            if (!string.IsNullOrEmpty(record.ClientAddr2))
            {
                clientAddress2.AppendChild(document.CreateTextNode(record.ClientAddr2));
            }

            XmlAttribute clientAddress2Name = document.CreateAttribute("name");
            clientAddress2Name.Value = "";
            clientAddress2.Attributes.SetNamedItem(clientAddress2Name);
            recordNode.AppendChild(clientAddress2);
            XmlNode clientAddress3 = document.CreateElement("General_ClientAddress3");
            if (!string.IsNullOrEmpty(record.ClientAddr3))
            {
                clientAddress3.AppendChild(document.CreateTextNode(record.ClientAddr3));
            }

            XmlAttribute clientAddress3Name = document.CreateAttribute("name");
            clientAddress3Name.Value = "";
            clientAddress3.Attributes.SetNamedItem(clientAddress3Name);
            recordNode.AppendChild(clientAddress3);
            XmlNode clientPhone = document.CreateElement(ReportStringsManager.TAG_CLIENT_PHONE);
            if (!string.IsNullOrEmpty(record.ClientTel))
            {
                clientPhone.AppendChild(document.CreateTextNode(record.ClientTel));
            }

            XmlAttribute clientPhoneName = document.CreateAttribute("name");
            clientPhoneName.Value = LanguageManager.Instance[269, false];
            clientPhone.Attributes.SetNamedItem(clientPhoneName);
            recordNode.AppendChild(clientPhone);
            XmlNode burner = document.CreateElement(ReportStringsManager.TAG_BURNER);
            if (!string.IsNullOrEmpty(record.Burner))
            {
                burner.AppendChild(document.CreateTextNode(record.Burner));
            }

            XmlAttribute burnerName = document.CreateAttribute("name");
            burnerName.Value = LanguageManager.Instance[263, false];
            burner.Attributes.SetNamedItem(burnerName);
            recordNode.AppendChild(burner);
            XmlNode chimneyAddress1 = document.CreateElement("General_ChimneyAddress1");
            if (!string.IsNullOrEmpty(record.BurnerAddr1))
            {
                chimneyAddress1.AppendChild(document.CreateTextNode(record.BurnerAddr1));
            }

            XmlAttribute chimneyAddress1Name = document.CreateAttribute("name");
            chimneyAddress1Name.Value = LanguageManager.Instance[270, false];
            chimneyAddress1.Attributes.SetNamedItem(chimneyAddress1Name);
            recordNode.AppendChild(chimneyAddress1);
            XmlNode chimneyAddress2 = document.CreateElement("General_ChimneyAddress2");
            if (!string.IsNullOrEmpty(record.BurnerAddr2))
            {
                chimneyAddress2.AppendChild(document.CreateTextNode(record.BurnerAddr2));
            }

            XmlAttribute chimneyAddress2Name = document.CreateAttribute("name");
            chimneyAddress2Name.Value = "";
            chimneyAddress2.Attributes.SetNamedItem(chimneyAddress2Name);
            recordNode.AppendChild(chimneyAddress2);
            XmlNode chimneyAddress3 = document.CreateElement("General_ChimneyAddress3");
            if (!string.IsNullOrEmpty(record.BurnerAddr3))
            {
                chimneyAddress3.AppendChild(document.CreateTextNode(record.BurnerAddr3));
            }

            XmlAttribute chimneyAddress3Name = document.CreateAttribute("name");
            chimneyAddress3Name.Value = "";
            chimneyAddress3.Attributes.SetNamedItem(chimneyAddress3Name);
            recordNode.AppendChild(chimneyAddress3);
            XmlNode burnerPhone = document.CreateElement(ReportStringsManager.TAG_BURNER_PHONE);
            if (!string.IsNullOrEmpty(record.BurnerTel))
            {
                burnerPhone.AppendChild(document.CreateTextNode(record.BurnerTel));
            }

            XmlAttribute burnerPhoneName = document.CreateAttribute("name");
            burnerPhoneName.Value = LanguageManager.Instance[271, false];
            burnerPhone.Attributes.SetNamedItem(burnerPhoneName);
            recordNode.AppendChild(burnerPhone);
            XmlNode operatorNode = document.CreateElement(ReportStringsManager.TAG_OPERATOR);
            if (!string.IsNullOrEmpty(record.Operator))
            {
                operatorNode.AppendChild(document.CreateTextNode(record.Operator));
            }

            XmlAttribute operatorName = document.CreateAttribute("name");
            operatorName.Value = LanguageManager.Instance[265, false];
            operatorNode.Attributes.SetNamedItem(operatorName);
            recordNode.AppendChild(operatorNode);
            XmlNode altitude = document.CreateElement("General_Altitude");
            // The altitude is converted with the analyzer's current altitude unit, and the unit
            // attribute uses AltitudeUnitS from the same analyzerData, so the number and its label
            // follow one setting.
            altitude.AppendChild(document.CreateTextNode(record.AltitudeGet(analyzerData.AltitudeUnit).ToString()));
            XmlAttribute altitudeName = document.CreateAttribute("name");
            altitudeName.Value = LanguageManager.Instance[266, false];
            altitude.Attributes.SetNamedItem(altitudeName);
            XmlAttribute altitudeUnit = document.CreateAttribute("unit");
            altitudeUnit.Value = analyzerData.AltitudeUnitS;
            altitude.Attributes.SetNamedItem(altitudeUnit);
            recordNode.AppendChild(altitude);
            XmlNode pressure = document.CreateElement("General_BarometricPressure");
            pressure.AppendChild(document.CreateTextNode(record.RHAir.ToString()));
            XmlAttribute pressureName = document.CreateAttribute("name");
            pressureName.Value = LanguageManager.Instance[267, false];
            pressure.Attributes.SetNamedItem(pressureName);
            XmlAttribute pressureUnit = document.CreateAttribute("unit");
            // Unlike altitude, this unit attribute comes from a fixed lookup and does not depend
            // on any analyzer setting.
            pressureUnit.Value = L.R(143, 334);
            pressure.Attributes.SetNamedItem(pressureUnit);
            recordNode.AppendChild(pressure);
            XmlNode fuelNode = document.CreateElement("General_Fuel");
            // The fuel is resolved from the record's FuelIndex. If no Fuel matches, the element
            // stays empty and no sample nodes are produced below.
            Fuel fuel = analyzerData.FuelByNumber(record.FuelIndex) as Fuel;
            if (fuel != null)
            {
                fuelNode.AppendChild(document.CreateTextNode(fuel.Name));
            }

            XmlAttribute fuelName = document.CreateAttribute("name");
            fuelName.Value = LanguageManager.Instance[264, false];
            fuelNode.Attributes.SetNamedItem(fuelName);
            recordNode.AppendChild(fuelNode);
            // The samples container is added whenever the record has samples, even when fuel is
            // null. In that case it stays empty, because each sample is skipped.
            if (record.Samples != null && record.Samples.Count > 0)
            {
                XmlNode samplesNode = document.CreateElement("AnalyticalChannelsSamples");
                recordNode.AppendChild(samplesNode);
                foreach (Sample sample in record.Samples)
                {
                    if (fuel != null)
                    {
                        XmlNode sampleNode = CreateSampleNode(document, sample, fuel, analyzerData, false);
                        if (sampleNode != null)
                        {
                            samplesNode.AppendChild(sampleNode);
                        }
                    }
                }
            }

            // Plant measures have to be bound into reportData before XMLReport adds them under
            // recordNode. They are therefore always the last children of the record element, after
            // the samples.
            ReportData reportData = new ReportData(LanguageManager.Instance.Culture.Name, record);
            reportStrings.BindPlantMeasures(record, reportData, analyzerData.Configuration5, analyzerData.Configuration2.Analysis, analyzerData.AltitudeUnit);
            XMLReport.Instance.AddPlantMeasures(reportData, document, recordNode);
            return recordNode;
        }

        /// <summary>
        /// Returns null only when document or sample is null. fuel may be null on the data-output
        /// path and is handed to reportStrings.GetValue unchanged. When singleSample is true, the
        /// General_Analysis element is left out.
        /// </summary>
        private static XmlNode CreateSampleNode(XmlDocument document, Sample sample, Fuel fuel, AnalyzerData analyzerData, bool singleSample)
        {
            if (document == null || sample == null)
            {
                return null;
            }

            XmlNode sampleNode = document.CreateElement("AnalyticalChannel");
            if (!singleSample)
            {
                XmlNode analysis = document.CreateElement("General_Analysis");
                // An averaged sample is labeled with a localized text instead of its number. For
                // example, sample 3 writes "3", while the ANALYSIS_AVG entry writes the lookup
                // result.
                if (sample.Number == MemorySlotSampleLib.ANALYSIS_AVG)
                {
                    analysis.AppendChild(document.CreateTextNode(L.R(373, 29960)));
                }
                else
                {
                    analysis.AppendChild(document.CreateTextNode(sample.Number.ToString()));
                }

                XmlAttribute analysisName = document.CreateAttribute("name");
                analysisName.Value = LanguageManager.Instance[273, false];
                analysis.Attributes.SetNamedItem(analysisName);
                sampleNode.AppendChild(analysis);
            }

            XmlNode date = document.CreateElement("General_Date");
            date.AppendChild(document.CreateTextNode(sample.Date));
            XmlAttribute dateName = document.CreateAttribute("name");
            dateName.Value = LanguageManager.Instance[261, false];
            date.Attributes.SetNamedItem(dateName);
            sampleNode.AppendChild(date);
            XmlNode time = document.CreateElement("General_Time");
            time.AppendChild(document.CreateTextNode(sample.Time));
            XmlAttribute timeName = document.CreateAttribute("name");
            timeName.Value = LanguageManager.Instance[272, false];
            time.Attributes.SetNamedItem(timeName);
            sampleNode.AppendChild(time);
            // Writes one element for each channel index from 1 through 46, which is 46 elements in
            // total. For each index, reportStrings supplies the element tag, the value text, the
            // name label and the unit, using the same Configuration5.
            for (byte index = 1; index < 47; index++)
            {
                XmlNode channel = document.CreateElement(reportStrings.GetTag(index));
                bool isValid;
                channel.AppendChild(document.CreateTextNode(reportStrings.GetValue(index, sample, fuel, analyzerData.Configuration5, out isValid)));
                XmlAttribute channelName = document.CreateAttribute("name");
                channelName.Value = reportStrings.GetLabel(index, analyzerData.Configuration5, analyzerData.Sensors, null);
                channel.Attributes.SetNamedItem(channelName);
                XmlAttribute channelUnit = document.CreateAttribute("unit");
                channelUnit.Value = reportStrings.GetMU(index, analyzerData.Configuration5, null);
                // The unit attribute is attached only when it is non-empty, so unitless channels
                // carry just the name attribute.
                if (!string.IsNullOrEmpty(channelUnit.Value))
                {
                    channel.Attributes.SetNamedItem(channelUnit);
                }

                sampleNode.AppendChild(channel);
            }

            // Nothing attaches the sample node to the document here. Each caller decides where it
            // goes.
            return sampleNode;
        }
    }
}
