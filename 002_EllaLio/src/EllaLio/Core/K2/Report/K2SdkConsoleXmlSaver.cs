using System;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using System.Xml;
using MITEVEX.Lang.Core;
using EllaLio.Core.Report;
using EllaLio.Core.K2.Data.Analyzer;

namespace EllaLio.Core.K2.Report
{
    public class K2SdkConsoleXmlSaver
    {
        static K2ReportStringsManager RSM = new K2ReportStringsManager();

        internal static Func<string, string> saveToXML(AnalyzerData ad, List<MemorySlotLib> memorySlots)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlNode = xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XmlElement xmlMainNode = xmlDoc.CreateElement(ReportStringsManager.TAG_REPORT);
            XmlAttribute attr = xmlDoc.CreateAttribute(ReportStringsManager.ATTRIBUTE_VERSION);
            attr.Value = LibConstants.VERSION;
#if BETA_VERSION
            attr.Value += " - BETA";
#endif
            xmlMainNode.Attributes.SetNamedItem(attr);

            xmlDoc.AppendChild(xmlMainNode);

            if(memorySlots != null)
            {
                int count = memorySlots.Count;
                for(int i = 0; i < count; i++)
                {
                    XmlNode memoryNode = getMemoryXmlNode(xmlDoc, xmlMainNode, (Record)memorySlots[i], ad);
                    if (memoryNode != null)
                    {
                        xmlMainNode.AppendChild(memoryNode);
                    }
                }
            }


            return new Func<string, string>(
                delegate (string fileName)
                {
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        xmlDoc.Save(fileName);
                    }

                    return xmlDoc.OuterXml;
                }
                );
        }

        internal static Func<string, string> saveToXML(DataOutput dataOutput)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlNode = xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XmlElement xmlMainNode = xmlDoc.CreateElement(ReportStringsManager.TAG_SAMPLE_REPORT);
            XmlAttribute attr = xmlDoc.CreateAttribute(ReportStringsManager.ATTRIBUTE_VERSION);
            attr.Value = LibConstants.VERSION;
            if (LibConstants.BETA_VERSION)
            {
                attr.Value += " - BETA";
            }
            xmlMainNode.Attributes.SetNamedItem(attr);

            xmlDoc.AppendChild(xmlMainNode);

            K2Sample sample = new K2Sample(new byte[1024]);
            sample.Analysis = dataOutput.Analysis;
            sample.Calculation = dataOutput.Calculation;

            using (new K2ReportManager())
            {
                XmlNode sampleNode = getSampleXmlNode(xmlDoc, sample, AnalyzerDataProvider.AnalyzerData.FuelCurrent as Fuel,
                    AnalyzerDataProvider.AnalyzerData, true);
                xmlMainNode.AppendChild(sampleNode);
            }

            return new Func<string, string>(
                delegate (string fileName)
                {
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        xmlDoc.Save(fileName);
                    }

                    return xmlDoc.OuterXml;
                }
                );
        }


        private static XmlNode getMemoryXmlNode(XmlDocument xmlDoc, XmlNode root, Record record, AnalyzerData ad)
        {
            if (xmlDoc == null || record == null || ad == null || ad.Configuration2 == null)
            {
                return null;
            }

            {
                XmlNode xmlMemoryNode = xmlDoc.CreateElement("analyzerData");
                root.AppendChild(xmlMemoryNode);

                XmlNode numberNode = xmlDoc.CreateElement(ReportStringsManager.TAG_NUMBER);
                numberNode.AppendChild(xmlDoc.CreateTextNode(record.Number.ToString()));
                xmlMemoryNode.AppendChild(numberNode);

                XmlAttribute attrNumber = xmlDoc.CreateAttribute("header");
                attrNumber.Value = LanguageManager.Instance[Strings.SAMPLE_Number]; //"Sample number";
                numberNode.Attributes.SetNamedItem(attrNumber);
                xmlMemoryNode.AppendChild(numberNode);

                XmlNode modelNode = xmlDoc.CreateElement("model");
                if (!string.IsNullOrEmpty(ad.Configuration2.Model))
                {
                    modelNode.AppendChild(xmlDoc.CreateTextNode(ad.Configuration2.Model));
                }
                XmlAttribute attrModel = xmlDoc.CreateAttribute("header");
                attrModel.Value = LanguageManager.Instance[Strings.Analyzer_Model]; //; "Model";
                modelNode.Attributes.SetNamedItem(attrModel);
                xmlMemoryNode.AppendChild(modelNode);

                XmlNode serialNode = xmlDoc.CreateElement("serial");
                if (!string.IsNullOrEmpty(ad.Configuration2.Sernum))
                {
                    serialNode.AppendChild(xmlDoc.CreateTextNode(ad.Configuration2.Sernum));
                }
                XmlAttribute attrSerial = xmlDoc.CreateAttribute("header");
                attrSerial.Value = LanguageManager.Instance[Strings.Analyzer_SerialNumber]; //"Recnum";
                serialNode.Attributes.SetNamedItem(attrSerial);
                xmlMemoryNode.AppendChild(serialNode);

                XmlNode clientNode = xmlDoc.CreateElement("client");
                if (!string.IsNullOrEmpty(record.Client))
                {
                    clientNode.AppendChild(xmlDoc.CreateTextNode(record.Client));
                }
                XmlAttribute attrClient = xmlDoc.CreateAttribute("header");
                attrClient.Value = LanguageManager.Instance[Strings.Analyzer_Client]; //"Client"; ;
                clientNode.Attributes.SetNamedItem(attrClient);
                xmlMemoryNode.AppendChild(clientNode);

                XmlNode clientAddress1Node = xmlDoc.CreateElement("client_address");
                if (!string.IsNullOrEmpty(record.ClientAddr1))
                {
                    clientAddress1Node.AppendChild(xmlDoc.CreateTextNode(record.ClientAddr1));
                }
                XmlAttribute attrClientAddress1 = xmlDoc.CreateAttribute("header");
                attrClientAddress1.Value = LanguageManager.Instance[Strings.CLIENT_ADDR1]; //"Address1"; ;
                clientAddress1Node.Attributes.SetNamedItem(attrClientAddress1);
                xmlMemoryNode.AppendChild(clientAddress1Node);

                XmlNode clientAddress2Node = xmlDoc.CreateElement("client_address_");
                if (!string.IsNullOrEmpty(record.ClientAddr2))
                {
                    clientAddress2Node.AppendChild(xmlDoc.CreateTextNode(record.ClientAddr2));
                }
                XmlAttribute attrClientAddress2 = xmlDoc.CreateAttribute("header");
                attrClientAddress2.Value = "";
                clientAddress2Node.Attributes.SetNamedItem(attrClientAddress2);
                xmlMemoryNode.AppendChild(clientAddress2Node);

                XmlNode clientAddress3Node = xmlDoc.CreateElement("client_address__");
                if (!string.IsNullOrEmpty(record.ClientAddr3))
                {
                    clientAddress3Node.AppendChild(xmlDoc.CreateTextNode(record.ClientAddr3));
                }
                XmlAttribute attrClientAddress3 = xmlDoc.CreateAttribute("header");
                attrClientAddress3.Value = "";
                clientAddress3Node.Attributes.SetNamedItem(attrClientAddress3);
                xmlMemoryNode.AppendChild(clientAddress3Node);

                XmlNode clientPhoneNode = xmlDoc.CreateElement(ReportStringsManager.TAG_CLIENT_PHONE);
                if (!string.IsNullOrEmpty(record.ClientTel))
                {
                    clientPhoneNode.AppendChild(xmlDoc.CreateTextNode(record.ClientTel));
                }
                XmlAttribute attrClientPhone = xmlDoc.CreateAttribute("header");
                attrClientPhone.Value = LanguageManager.Instance[Strings.CLIENT_TEL]; //"Telephone"; ;
                clientPhoneNode.Attributes.SetNamedItem(attrClientPhone);
                xmlMemoryNode.AppendChild(clientPhoneNode);

                XmlNode burnerNode = xmlDoc.CreateElement(ReportStringsManager.TAG_BURNER);
                if (!string.IsNullOrEmpty(record.Burner))
                {
                    burnerNode.AppendChild(xmlDoc.CreateTextNode(record.Burner));
                }
                XmlAttribute attrBurner = xmlDoc.CreateAttribute("header");
                attrBurner.Value = LanguageManager.Instance[Strings.Analyzer_Burner]; //"Technician"; ;
                burnerNode.Attributes.SetNamedItem(attrBurner);
                xmlMemoryNode.AppendChild(burnerNode);


                XmlNode burneraddressNode = xmlDoc.CreateElement("technician_address");
                if (!string.IsNullOrEmpty(record.BurnerAddr1))
                {
                    burneraddressNode.AppendChild(xmlDoc.CreateTextNode(record.BurnerAddr1));
                }
                XmlAttribute attrBurnerAddr1 = xmlDoc.CreateAttribute("header");
                attrBurnerAddr1.Value = LanguageManager.Instance[Strings.BURNER_ADDR1]; //"Address1"; ;
                burneraddressNode.Attributes.SetNamedItem(attrBurnerAddr1);
                xmlMemoryNode.AppendChild(burneraddressNode);

                XmlNode burnerAddress2Node = xmlDoc.CreateElement("technician_address_");
                if (!string.IsNullOrEmpty(record.BurnerAddr2))
                {
                    burnerAddress2Node.AppendChild(xmlDoc.CreateTextNode(record.BurnerAddr2));
                }
                XmlAttribute attrBurnerAddr2 = xmlDoc.CreateAttribute("header");
                attrBurnerAddr2.Value = "";
                burnerAddress2Node.Attributes.SetNamedItem(attrBurnerAddr2);
                xmlMemoryNode.AppendChild(burnerAddress2Node);

                XmlNode burnerAddress3Node = xmlDoc.CreateElement("technician_address__");
                if (!string.IsNullOrEmpty(record.BurnerAddr3))
                {
                    burnerAddress3Node.AppendChild(xmlDoc.CreateTextNode(record.BurnerAddr3));
                }
                XmlAttribute attrBurnerAddr3 = xmlDoc.CreateAttribute("header");
                attrBurnerAddr3.Value = "";
                burnerAddress3Node.Attributes.SetNamedItem(attrBurnerAddr3);
                xmlMemoryNode.AppendChild(burnerAddress3Node);


                XmlNode burnerPhoneNode = xmlDoc.CreateElement(ReportStringsManager.TAG_BURNER_PHONE);
                if (!string.IsNullOrEmpty(record.BurnerTel))
                {
                    burnerPhoneNode.AppendChild(xmlDoc.CreateTextNode(record.BurnerTel));
                }
                XmlAttribute attrBurnerPhone = xmlDoc.CreateAttribute("header");
                attrBurnerPhone.Value = LanguageManager.Instance[Strings.BURNER_TEL]; //"Telephone"; ;
                burnerPhoneNode.Attributes.SetNamedItem(attrBurnerPhone);
                xmlMemoryNode.AppendChild(burnerPhoneNode);

                XmlNode operatorNode = xmlDoc.CreateElement(ReportStringsManager.TAG_OPERATOR);
                if (!string.IsNullOrEmpty(record.Operator))
                {
                    operatorNode.AppendChild(xmlDoc.CreateTextNode(record.Operator));
                }
                XmlAttribute attrOperator = xmlDoc.CreateAttribute("header");
                attrOperator.Value = LanguageManager.Instance[Strings.Analyzer_Operator]; //"Operator"; ;
                operatorNode.Attributes.SetNamedItem(attrOperator);
                xmlMemoryNode.AppendChild(operatorNode);

                XmlNode altiudeNode = xmlDoc.CreateElement("altitude");
                altiudeNode.AppendChild(xmlDoc.CreateTextNode(record.AltitudeGet(ad.AltitudeUnit).ToString()));
                XmlAttribute attrAltitude = xmlDoc.CreateAttribute("header");
                attrAltitude.Value = LanguageManager.Instance[Strings.Report_Altitude]; //"Altitude"; ;
                altiudeNode.Attributes.SetNamedItem(attrAltitude);
                XmlAttribute attrAltitudeUnit = xmlDoc.CreateAttribute("metric_unit");
                attrAltitudeUnit.Value = ad.AltitudeUnitS;
                altiudeNode.Attributes.SetNamedItem(attrAltitudeUnit);
                xmlMemoryNode.AppendChild(altiudeNode);

                XmlNode rhAirNode = xmlDoc.CreateElement("RH_air");
                rhAirNode.AppendChild(xmlDoc.CreateTextNode(record.RHAir.ToString()));
                XmlAttribute attrRHAir = xmlDoc.CreateAttribute("header");
                attrRHAir.Value = LanguageManager.Instance[Strings.Report_AirHumidity]; //"Relative humidity of air"; ;
                rhAirNode.Attributes.SetNamedItem(attrRHAir);
                XmlAttribute attrRHAirUnit = xmlDoc.CreateAttribute("metric_unit");
                attrRHAirUnit.Value = "[%]";
                rhAirNode.Attributes.SetNamedItem(attrRHAirUnit);
                xmlMemoryNode.AppendChild(rhAirNode);

                XmlNode fuelNode = xmlDoc.CreateElement("fuel");
                Fuel fuel = ad.FuelByNumber(record.FuelIndex) as Fuel;
                if (fuel != null)
                {
                    fuelNode.AppendChild(xmlDoc.CreateTextNode(fuel.Name));
                }
                XmlAttribute attrFuelNumberLabel = xmlDoc.CreateAttribute("header");
                attrFuelNumberLabel.Value = LanguageManager.Instance[Strings.Analyzer_Fuel]; //"Fuel"; ;
                fuelNode.Attributes.SetNamedItem(attrFuelNumberLabel);
                xmlMemoryNode.AppendChild(fuelNode);

                if (record.Samples != null && record.Samples.Count > 0)
                {
                    XmlNode measuresNode = xmlDoc.CreateElement("measures");
                    xmlMemoryNode.AppendChild(measuresNode);

                    // loop for every sample
                    foreach (Sample sample in record.Samples)
                    {
                        if (fuel != null)
                        {
                            XmlNode resultsNode = getSampleXmlNode(xmlDoc, sample, fuel, ad, false);
                            if (resultsNode != null)
                            {
                                measuresNode.AppendChild(resultsNode);
                            }
                        }

                    }   // end for sample         

                }
                ReportData repData = new ReportData(LanguageManager.Instance.Culture.Name, record);

                RSM.BindPlantMeasures(record, repData, ad.Configuration5, ad.Configuration2.Analysis, ad.AltitudeUnit);

                XMLReport.Instance.AddPlantMeasures(repData, xmlDoc, xmlMemoryNode);

                return xmlMemoryNode;
            }
        }

        private static XmlNode getSampleXmlNode(XmlDocument xmlDoc, Sample sample, Fuel fuel, AnalyzerData ad, bool isStoredReport)
        {
            if (xmlDoc == null || sample == null)
            {
                return null;
            }

            XmlNode resultsNode = xmlDoc.CreateElement(ReportStringsManager.TAG_RESULTS_READING);
            {
                if (!isStoredReport)
                {
                    XmlNode numSampleNode = xmlDoc.CreateElement(ReportStringsManager.TAG_NUMBER);
                    if (sample.Number == MemorySlotSampleLib.ANALYSIS_AVG)
                    {
                        numSampleNode.AppendChild(xmlDoc.CreateTextNode("AVE"));
                    }
                    else
                    {
                        numSampleNode.AppendChild(xmlDoc.CreateTextNode(sample.Number.ToString()));
                    }


                    XmlAttribute attrNumber = xmlDoc.CreateAttribute("header");
                    attrNumber.Value = LanguageManager.Instance[Strings.Report_AnalysisNumber]; //"Analysis number";
                    numSampleNode.Attributes.SetNamedItem(attrNumber);
                    resultsNode.AppendChild(numSampleNode);
                }
                XmlNode dateSampleNode = xmlDoc.CreateElement(ReportStringsManager.TAG_DATE);
                dateSampleNode.AppendChild(xmlDoc.CreateTextNode(sample.Date));
                XmlAttribute attrDate = xmlDoc.CreateAttribute("header");
                attrDate.Value = LanguageManager.Instance[Strings.DATE]; //"Date"; ;
                dateSampleNode.Attributes.SetNamedItem(attrDate);
                resultsNode.AppendChild(dateSampleNode);

                XmlNode timeSampleNode = xmlDoc.CreateElement(ReportStringsManager.TAG_TIME);
                timeSampleNode.AppendChild(xmlDoc.CreateTextNode(sample.Time));
                XmlAttribute attrTime = xmlDoc.CreateAttribute("header");
                attrTime.Value = LanguageManager.Instance[Strings.TIME]; //"Time"; ;
                timeSampleNode.Attributes.SetNamedItem(attrTime);
                resultsNode.AppendChild(timeSampleNode);



                for (byte valueIndex = 1; valueIndex < 85; valueIndex++)
                {
                    XmlNode s = xmlDoc.CreateElement(RSM.GetTag(valueIndex));
                    bool isHeatExind;
                    s.AppendChild(xmlDoc.CreateTextNode(RSM.GetValue(valueIndex, sample, fuel, ad.Configuration5, out isHeatExind)));
                    XmlAttribute attrto = xmlDoc.CreateAttribute("header");
                    attrto.Value = RSM.GetLabel(valueIndex, ad.Configuration5, ad.Sensors, null);
                    s.Attributes.SetNamedItem(attrto);
                    XmlAttribute attry = xmlDoc.CreateAttribute("metric_unit");
                    attry.Value = RSM.GetMU(valueIndex, ad.Configuration5, null);
                    if (!String.IsNullOrEmpty(attry.Value))
                    {
                        s.Attributes.SetNamedItem(attry);
                    }

                    resultsNode.AppendChild(s);

                }   // end for value index
            }
            return resultsNode;
        }
    }
}
