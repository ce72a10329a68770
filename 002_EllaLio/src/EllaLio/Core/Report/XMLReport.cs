/*
 * Turns rows of report string matrices into XML elements. GetNodeData maps one row to an element
 * named by its tag cell, with a label attribute, an optional unit attribute and the text of one
 * chosen column. AddPlantMeasures uses GetNodeData to build a plantMeasures block with one child
 * per measure matrix: the matrix's first row becomes the measure element and its later rows become
 * that element's children. One lazily created instance is shared through Instance.
 */
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;
using System.Xml;

namespace EllaLio.Core.Report
{
    public class XMLReport
    {
        public const string TAG_SAMPLE = "SAMPLE";

        /// <summary>
        /// Created on first access through Instance and reused afterwards; the private constructor
        /// leaves Instance as the only way to get an object.
        /// </summary>
        private static XMLReport _Instance = null;

        public static XMLReport Instance
        {
            get
            {
                if (_Instance == null) { _Instance = new XMLReport(); }
                return _Instance;
            }
        }

        private XMLReport()
        {

        }
        
        public void AddPlantMeasures(ReportData rd, XmlDocument doc, XmlNode root)
        {
            // Nothing is written when any input is null, and an empty PlantMeasures list adds no
            // plantMeasures node either.
            if (rd != null && doc != null && root != null && rd.PlantMeasures != null)
            {
                if (rd.PlantMeasures.Count > 0)
                {
                    // plantMeasures Node
                    XmlNode nodeMeasures = doc.CreateElement("plantMeasures");

                    //Foreach measure
                    foreach (string[,] mdata in rd.PlantMeasures)
                    {
                        // Matrices with no rows are skipped. If building a measure throws, for
                        // example because a tag cell is not a valid XML name, that whole measure
                        // is dropped and the other measures are still added.
                        if (mdata.GetLength(0) > 0)
                        {
                            try
                            {
                                // measure Node with Title (the first column of a data should be the title)
                                XmlNode nodeMeasure = GetNodeData(Matrix.GetRow(mdata, 0), ReportData.MU_COLUMN_INDEX + 1, doc, rd.IsoCodeComplete, false, false);
                                // for each row of the measure
                                if (mdata.GetLength(0) > 1)
                                {
                                    // Row 0 already became the measure element, so child rows
                                    // start at 1; rows with an empty tag cell are left out.
                                    for (int i = 1; i < mdata.GetLength(0); i++)
                                    {
                                        if (!string.IsNullOrEmpty(mdata[i, ReportData.TAG_COLUMN_INDEX]))
                                        {
                                            // The date and time flags come from the row's tag cell
                                            // and are passed on to GetNodeData with the row.
                                            bool date = (mdata[i, ReportData.TAG_COLUMN_INDEX] == ReportStringsManager.TAG_DATE);
                                            bool time = (mdata[i, ReportData.TAG_COLUMN_INDEX] == ReportStringsManager.TAG_TIME || mdata[i, ReportData.TAG_COLUMN_INDEX] == ReportStringsManager.TAG_TIME_TIGHT_STAB
                                                        || mdata[i, ReportData.TAG_COLUMN_INDEX] == ReportStringsManager.TAG_TIME_TIGHT_TEST);
                                            //Get node from data row
                                            XmlNode nodeMeasureRow = GetNodeData(Matrix.GetRow(mdata, i), ReportData.MU_COLUMN_INDEX + 1, doc,
                                                rd.IsoCodeComplete, date, time);

                                            //add measure rows to measure node
                                            nodeMeasure.AppendChild(nodeMeasureRow);
                                        }
                                    }
                                }

                                nodeMeasures.AppendChild(nodeMeasure);
                            }
                            catch { }
                        }

                    }
                    // Appended even when every measure was skipped, which leaves an empty
                    // plantMeasures element.
                    root.AppendChild(nodeMeasures);
                }
            }
        }

        /// <summary>
        /// Example: a row whose tag cell is "speed", label cell "Speed", unit cell "rpm" and value
        /// cell "1200" yields &lt;speed label="Speed" unit="rpm"&gt;1200&lt;/speed&gt;. With an
        /// empty unit cell the unit attribute is omitted, and with an empty value cell or a column
        /// of -1 the element has no text. CreateElement throws XmlException when the tag cell is
        /// not a valid XML name, so callers wrap this call in try/catch.
        /// </summary>
        public XmlNode GetNodeData(string[] data, int column, XmlDocument doc, string isoCodeComplete, bool date, bool time)
        {
            //xmlElement from row
            XmlElement xmlElement = doc.CreateElement(data[ReportData.TAG_COLUMN_INDEX]);

            // xmlAttribute
            XmlAttribute xmlAttribute = doc.CreateAttribute("label");
            xmlAttribute.Value = data[ReportData.LABEL_COLUMN_INDEX];
            xmlElement.Attributes.SetNamedItem(xmlAttribute);

            // unit xmlAttribute
            if (!string.IsNullOrEmpty(data[ReportData.MU_COLUMN_INDEX]))
            {
                XmlAttribute xmlUnitAttribute = doc.CreateAttribute("unit");
                xmlUnitAttribute.Value = data[ReportData.MU_COLUMN_INDEX];

                xmlElement.Attributes.SetNamedItem(xmlUnitAttribute);
            }

            if (column > -1 && !string.IsNullOrEmpty(data[column]))
            {
                xmlElement.AppendChild(doc.CreateTextNode(data[column]));
            }
            return xmlElement;
        }
    }
}
