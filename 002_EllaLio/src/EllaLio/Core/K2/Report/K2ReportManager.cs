#if K2_UI
using EllaLio.Core.Report;
using System;
using System.Linq;
using MITEVEX.Lang.Core;
using static System.String;
using EllaLio.Core.Data;
using System.Collections.Generic;
using static System.Environment;
using EllaLio.Core.K2.Data.Analyzer;
using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.K2.Data.Analyzer.K2AnalyzerData;
using static EllaLio.Core.Data.Analyzer.Configuration5;

namespace EllaLio.Core.K2.Report
{
    public class K2ReportManager : ReportManager
    {
        private static decimal[] sumGasValue;
        private static decimal sumTair;
        private static decimal sumTflue;
        private static decimal sumPdraft;
        private static decimal sumTaux;
        private static decimal sumTsen;
        private static decimal sumFlowRate;
        private static decimal sumPgas;
        private static decimal sumGasCOAuto;
        private static decimal sumVPitot;
        private static decimal sumTpeltier;
        private static decimal sumThead;
        private static decimal sumThose;

        private static MEAS_TYPE_ENUM[] globalGasTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTairTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTflueTypeAvgM64;
        private static MEAS_TYPE_ENUM globalPdraftTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTauxTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTsenTypeAvgM64;
        private static MEAS_TYPE_ENUM globalFlowRateTypeAvgM64;
        private static MEAS_TYPE_ENUM globalPgasTypeAvgM64;
        private static MEAS_TYPE_ENUM globalGasCOAutoTypeAvgM64;
        private static MEAS_TYPE_ENUM globalVPitotTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTpeltierTypeAvgM64;
        private static MEAS_TYPE_ENUM globalTheadTypeAvgM64;
        private static MEAS_TYPE_ENUM globalThoseTypeAvgM64;

        private static MEAS_STATUS_ENUM[] globalGasStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTairStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTflueStatusAvgM64;
        private static MEAS_STATUS_ENUM globalPdraftStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTauxStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTsenStatusAvgM64;
        private static MEAS_STATUS_ENUM globalFlowRateStatusAvgM64;
        private static MEAS_STATUS_ENUM globalPgasStatusAvgM64;
        private static MEAS_STATUS_ENUM globalGasCOAutoStatusAvgM64;
        private static MEAS_STATUS_ENUM globalVPitotStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTpeltierStatusAvgM64;
        private static MEAS_STATUS_ENUM globalTheadStatusAvgM64;
        private static MEAS_STATUS_ENUM globalThoseStatusAvgM64;

        internal K2ReportManager()
        {
            reportStringsManager = new K2ReportStringsManager();
        }

        protected override ReportData BindReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<Sensor> sensors, Configuration5 cfg5, FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, EllaLio.Core.K1.Data.Analyzer.K1AnalyzerData k1Adata)
        {
            byte[] reportList = K2DataStructsFunctions.ReportsListGet(analysesList, out int count);
            return bindRecordReportData(record, reportList, count, model, serialNum, sensors, cfg5, fuel, altitudeMu, fraAnalysisAvailable, H2);
        }

        public static Analysis GetAVGAnalysis(List<MemorySlotSampleLib> selection)
        {
            K2Analysis result = new K2Analysis();

            if (selection == null)
                return result;

            if (selection.Count > 0)
            {
                K2Analysis analysis = (K2Analysis)(selection[selection.Count - 1] as Sample).Analysis.Copy();

                m64 absentM64 = new m64(m64.SetM64RAWStatus(new EllaLio.Core.Data.Analyzer.DataStructs.M64RAW(), MEAS_STATUS_ENUM.MEAS_ABSENT));
                analysis.AmbientGas = new EllaLio.Core.Data.Analyzer.DataStructs.AMBIENT_GAS
                {
                    COmax = absentM64.ToM64RAW()
                };
                analysis.Temperature = new EllaLio.Core.Data.Analyzer.DataStructs.TEMPERATURE
                {
                    Tflow = absentM64.ToM64RAW()
                };
                analysis.Pressure = new EllaLio.Core.Data.Analyzer.DataStructs.PRESSURE
                {
                    P = absentM64.ToM64RAW()
                };
                analysis.Pitot = new EllaLio.Core.Data.Analyzer.DataStructs.PITOT
                {
                    v = absentM64.ToM64RAW(),
                    gas = analysis.Pitot.gas
                };
                analysis.Ionization = new EllaLio.Core.Data.Analyzer.DataStructs.IONIZATION
                {
                    I = absentM64.ToM64RAW()
                };

                result = analysis;
                result.Number = MemorySlotSampleLib.ANALYSIS_AVG;

                int counter = 1;
                foreach (Sample item in selection)
                {
                    addM64(result, item, counter);
                    counter++;
                }
            }
            return result;
        }

        byte mapM64ToAnalysisM64(byte param)
        {
            byte result = 255;

            if (param >= GAS1_INDEX && param < SENSORS_COUNT)
                result = (byte)(21 + param); // sensor: 21+newcode

            return result;
        }

        byte[] GetSortView1(List<Sensor> sensorslist)
        {
            return new List<byte>()
            {
		        2,    //Impostazioni
                1,    //Measurement
                mapM64ToAnalysisM64(Sensor.COAmbientSensorIndexForAde(sensorslist)),  //Occorrenza CO Ambiente
		        5,  //Connessi
		        6,  //Selezionati
		        4,  //Stato Pompa
                15   //Note
            }.ToArray();
        }



        static void addM64(K2Analysis pAnalysisAVG, Sample pSample, int numerator)
        {
            if (pSample != null)
            {
                K2Analysis K2AnalysisSlot = pSample.Analysis as K2Analysis;

                if (K2AnalysisSlot != null)
                {
                    if (numerator == 1)
                    {
                        sumGasValue = new decimal[SENSORS_COUNT];
                        for (int idx = 0; idx < SENSORS_COUNT; idx++)
                        {
                            sumGasValue[idx] = (new m64(K2AnalysisSlot.GetGasValue(idx))).ToDecimal();
                        }
                        sumTair = (new m64(K2AnalysisSlot.Tair)).ToDecimal();
                        sumTflue = (new m64(K2AnalysisSlot.Tflue)).ToDecimal();
                        sumPdraft = (new m64(K2AnalysisSlot.Pdraft)).ToDecimal();
                        sumTaux = (new m64(K2AnalysisSlot.Taux)).ToDecimal();
                        sumTsen = (new m64(K2AnalysisSlot.Tsen)).ToDecimal();
                        sumFlowRate = (new m64(K2AnalysisSlot.FlowRate)).ToDecimal();
                        sumPgas = (new m64(K2AnalysisSlot.Pgas)).ToDecimal();
                        sumGasCOAuto = (new m64(K2AnalysisSlot.GasCOAuto)).ToDecimal();
                        sumVPitot = (new m64(K2AnalysisSlot.VPitot)).ToDecimal();
                        sumTpeltier = (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).ToDecimal();
                        sumThead = (new m64(K2AnalysisSlot.HeatedProbe.Thead)).ToDecimal();
                        sumThose = (new m64(K2AnalysisSlot.HeatedProbe.Those)).ToDecimal();

                        globalGasTypeAvgM64 = new MEAS_TYPE_ENUM[SENSORS_COUNT];
                        for (int idx = 0; idx < SENSORS_COUNT; idx++)
                        {
                            globalGasTypeAvgM64[idx] = (new m64(K2AnalysisSlot.GetGasValue(idx))).Type;
                        }
                        globalTairTypeAvgM64 = (new m64(K2AnalysisSlot.Tair)).Type;
                        globalTflueTypeAvgM64 = (new m64(K2AnalysisSlot.Tflue)).Type;
                        globalPdraftTypeAvgM64 = (new m64(K2AnalysisSlot.Pdraft)).Type;
                        globalTauxTypeAvgM64 = (new m64(K2AnalysisSlot.Taux)).Type;
                        globalTsenTypeAvgM64 = (new m64(K2AnalysisSlot.Tsen)).Type;
                        globalFlowRateTypeAvgM64 = (new m64(K2AnalysisSlot.FlowRate)).Type;
                        globalPgasTypeAvgM64 = (new m64(K2AnalysisSlot.Pgas)).Type;
                        globalGasCOAutoTypeAvgM64 = (new m64(K2AnalysisSlot.GasCOAuto)).Type;
                        globalVPitotTypeAvgM64 = (new m64(K2AnalysisSlot.VPitot)).Type;
                        globalTpeltierTypeAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).Type;
                        globalTheadTypeAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Thead)).Type;
                        globalThoseTypeAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Those)).Type;

                        globalGasStatusAvgM64 = new MEAS_STATUS_ENUM[SENSORS_COUNT];
                        for (int idx = 0; idx < SENSORS_COUNT; idx++)
                        {
                            globalGasStatusAvgM64[idx] = (new m64(K2AnalysisSlot.GetGasValue(idx))).Status;
                        }
                        globalTairStatusAvgM64 = (new m64(K2AnalysisSlot.Tair)).Status;
                        globalTflueStatusAvgM64 = (new m64(K2AnalysisSlot.Tflue)).Status;
                        globalPdraftStatusAvgM64 = (new m64(K2AnalysisSlot.Pdraft)).Status;
                        globalTauxStatusAvgM64 = (new m64(K2AnalysisSlot.Taux)).Status;
                        globalTsenStatusAvgM64 = (new m64(K2AnalysisSlot.Tsen)).Status;
                        globalFlowRateStatusAvgM64 = (new m64(K2AnalysisSlot.FlowRate)).Status;
                        globalPgasStatusAvgM64 = (new m64(K2AnalysisSlot.Pgas)).Status;
                        globalGasCOAutoStatusAvgM64 = (new m64(K2AnalysisSlot.GasCOAuto)).Status;
                        globalVPitotStatusAvgM64 = (new m64(K2AnalysisSlot.VPitot)).Status;
                        globalTpeltierStatusAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).Status;
                        globalTheadStatusAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Thead)).Status;
                        globalThoseStatusAvgM64 = (new m64(K2AnalysisSlot.HeatedProbe.Those)).Status;
                    }
                    else
                    {
                        for (int idx = 0; idx < SENSORS_COUNT; idx++)
                        {
                            sumGasValue[idx] = sumGasValue[idx] + (new m64(K2AnalysisSlot.GetGasValue(idx))).ToDecimal();
                        }
                        sumTair = sumTair + (new m64(K2AnalysisSlot.Tair)).ToDecimal();
                        sumTflue = sumTflue + (new m64(K2AnalysisSlot.Tflue)).ToDecimal();
                        sumPdraft = sumPdraft + (new m64(K2AnalysisSlot.Pdraft)).ToDecimal();
                        sumTaux = sumTaux + (new m64(K2AnalysisSlot.Taux)).ToDecimal();
                        sumTsen = sumTsen + (new m64(K2AnalysisSlot.Tsen)).ToDecimal();
                        sumFlowRate = sumFlowRate + (new m64(K2AnalysisSlot.FlowRate)).ToDecimal();
                        sumPgas = sumPgas + (new m64(K2AnalysisSlot.Pgas)).ToDecimal();
                        sumGasCOAuto = sumGasCOAuto + (new m64(K2AnalysisSlot.GasCOAuto)).ToDecimal();
                        sumVPitot = sumVPitot + (new m64(K2AnalysisSlot.VPitot)).ToDecimal();
                        sumTpeltier = sumTpeltier + (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).ToDecimal();
                        sumThead = sumThead + (new m64(K2AnalysisSlot.HeatedProbe.Thead)).ToDecimal();
                        sumThose = sumThose + (new m64(K2AnalysisSlot.HeatedProbe.Those)).ToDecimal();

                        for (int idx = 0; idx < SENSORS_COUNT; idx++)
                        {
                            if ((globalGasStatusAvgM64[idx] != (new m64(K2AnalysisSlot.GetGasValue(idx))).Status) || (globalGasTypeAvgM64[idx] != (new m64(K2AnalysisSlot.GetGasValue(idx))).Type))
                                globalGasStatusAvgM64[idx] = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        }
                        if ((globalTairStatusAvgM64 != (new m64(K2AnalysisSlot.Tair)).Status) || (globalTairTypeAvgM64 != (new m64(K2AnalysisSlot.Tair)).Type))
                            globalTairStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalTflueStatusAvgM64 != (new m64(K2AnalysisSlot.Tflue)).Status) || (globalTflueTypeAvgM64 != (new m64(K2AnalysisSlot.Tflue)).Type))
                            globalTflueStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalPdraftStatusAvgM64 != (new m64(K2AnalysisSlot.Pdraft)).Status) || (globalPdraftTypeAvgM64 != (new m64(K2AnalysisSlot.Pdraft)).Type))
                            globalPdraftStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalTauxStatusAvgM64 != (new m64(K2AnalysisSlot.Taux)).Status) || (globalTauxTypeAvgM64 != (new m64(K2AnalysisSlot.Taux)).Type))
                            globalTauxStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalTsenStatusAvgM64 != (new m64(K2AnalysisSlot.Tsen)).Status) || (globalTsenTypeAvgM64 != (new m64(K2AnalysisSlot.Tsen)).Type))
                            globalTsenStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalFlowRateStatusAvgM64 != (new m64(K2AnalysisSlot.FlowRate)).Status) || (globalFlowRateTypeAvgM64 != (new m64(K2AnalysisSlot.FlowRate)).Type))
                            globalFlowRateStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalPgasStatusAvgM64 != (new m64(K2AnalysisSlot.Pgas)).Status) || (globalPgasTypeAvgM64 != (new m64(K2AnalysisSlot.Pgas)).Type))
                            globalPgasStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalGasCOAutoStatusAvgM64 != (new m64(K2AnalysisSlot.GasCOAuto)).Status) || (globalGasCOAutoTypeAvgM64 != (new m64(K2AnalysisSlot.GasCOAuto)).Type))
                            globalGasCOAutoStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalVPitotStatusAvgM64 != (new m64(K2AnalysisSlot.VPitot)).Status) || (globalVPitotTypeAvgM64 != (new m64(K2AnalysisSlot.VPitot)).Type))
                            globalVPitotStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalTpeltierStatusAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).Status) || (globalTpeltierTypeAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Tpeltier)).Type))
                            globalTpeltierStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalTheadStatusAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Thead)).Status) || (globalTheadTypeAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Thead)).Type))
                            globalTheadStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                        if ((globalThoseStatusAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Those)).Status) || (globalThoseTypeAvgM64 != (new m64(K2AnalysisSlot.HeatedProbe.Those)).Type))
                            globalThoseStatusAvgM64 = MEAS_STATUS_ENUM.MEAS_ERR_CALC;
                    }

                    m64[] avgsampleGasValue = new m64[SENSORS_COUNT];
                    for (int idx = 0; idx < SENSORS_COUNT; idx++)
                    {
                        avgsampleGasValue[idx] = new m64(sumGasValue[idx] / numerator, new m64(pAnalysisAVG.GetGasValue(idx)))
                        {
                            Status = globalGasStatusAvgM64[idx]
                        };
                    }
                    m64 avgsampleTair = new m64(sumTair / numerator, new m64(pAnalysisAVG.Tair)) { Status = globalTairStatusAvgM64 };
                    m64 avgsampleTflue = new m64(sumTflue / numerator, new m64(pAnalysisAVG.Tflue)) { Status = globalTflueStatusAvgM64 };
                    m64 avgsamplePdraft = new m64(sumPdraft / numerator, new m64(pAnalysisAVG.Pdraft)) { Status = globalPdraftStatusAvgM64 };
                    m64 avgsampleTaux = new m64(sumTaux / numerator, new m64(pAnalysisAVG.Taux)) { Status = globalTauxStatusAvgM64 };
                    m64 avgsampleTsen = new m64(sumTsen / numerator, new m64(pAnalysisAVG.Tsen)) { Status = globalTsenStatusAvgM64 };
                    m64 avgsampleFlowRate = new m64(sumFlowRate / numerator, new m64(pAnalysisAVG.FlowRate)) { Status = globalFlowRateStatusAvgM64 };
                    m64 avgsamplePgas = new m64(sumPgas / numerator, new m64(pAnalysisAVG.Pgas)) { Status = globalPgasStatusAvgM64 };
                    m64 avgsampleGasCOAuto = new m64(sumGasCOAuto / numerator, new m64(pAnalysisAVG.GasCOAuto)) { Status = globalGasCOAutoStatusAvgM64 };
                    m64 avgsampleVPitot = new m64(sumVPitot / numerator, new m64(pAnalysisAVG.VPitot)) { Status = globalVPitotStatusAvgM64 };
                    m64 avgsampleTpeltier = new m64(sumTpeltier / numerator, new m64(pAnalysisAVG.HeatedProbe.Tpeltier)) { Status = globalTpeltierStatusAvgM64 };
                    m64 avgsampleThead = new m64(sumThead / numerator, new m64(pAnalysisAVG.HeatedProbe.Thead)) { Status = globalTheadStatusAvgM64 };
                    m64 avgsampleThose = new m64(sumThose / numerator, new m64(pAnalysisAVG.HeatedProbe.Those)) { Status = globalThoseStatusAvgM64 };

                    for (int idx = 0; idx < SENSORS_COUNT; idx++)
                    {
                        pAnalysisAVG.SetGasValue(idx, avgsampleGasValue[idx].ToM64RAW());
                    }
                    pAnalysisAVG.Tair = avgsampleTair.ToM64RAW();
                    pAnalysisAVG.Tflue = avgsampleTflue.ToM64RAW();
                    pAnalysisAVG.Pdraft = avgsamplePdraft.ToM64RAW();
                    pAnalysisAVG.Taux = avgsampleTaux.ToM64RAW();
                    pAnalysisAVG.Tsen = avgsampleTsen.ToM64RAW();
                    pAnalysisAVG.FlowRate = avgsampleFlowRate.ToM64RAW();
                    pAnalysisAVG.Pgas = avgsamplePgas.ToM64RAW();
                    pAnalysisAVG.GasCOAuto = avgsampleGasCOAuto.ToM64RAW();
                    pAnalysisAVG.VPitot = avgsampleVPitot.ToM64RAW();

                    EllaLio.Core.K2.Data.Analyzer.K2DataStructs.HEATED_PROBE Heat = pAnalysisAVG.HeatedProbe;
                    Heat.Tpeltier = avgsampleTpeltier.ToM64RAW();
                    Heat.Thead = avgsampleThead.ToM64RAW();
                    Heat.Those = avgsampleThose.ToM64RAW();
                    pAnalysisAVG.HeatedProbe = Heat;
                }
            }
        }

    }
}
#endif
