using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;
using System;

namespace EllaLio.Core.K2.Data.Analyzer
{
  public class K2Analysis : Analysis
  {
    private K2DataStructs.ANALYSIS a;

    //new constructor
    //------------------------------------------------------------------------
    public K2Analysis()
    {
      a = new K2DataStructs.ANALYSIS
      {
      };
    }

    //copy constructor
    //------------------------------------------------------------------------
    public K2Analysis(ref K2DataStructs.ANALYSIS i)
    {
      a = i;
    }

    //raw data constructor
    //------------------------------------------------------------------------
    public K2Analysis(byte[] rawData)
    {
      a = FromRawByte<K2DataStructs.ANALYSIS>(rawData);
    }

    public override ushort Number
    {
      get => a.number;
      set => a.number = value;
    }

    public override byte Version
    {
      get => a.version;
      set => a.version = value;
    }

    public override DataStructs.DATE Date
    {
      get => a.date;
      set => a.date = value;
    }

    public override DATA_LOGGER_MODE_ENUM Mode
    {
      get => a.mode;
      set => a.mode = value;
    }

    public override byte AnalysisStatus
    {
      get => a.analysisStatus;
      set => a.analysisStatus = value;
    }

    public override DataStructs.M64RAW Tair
    {
      get => a.Tair;
      set => a.Tair = value;
    }

    public override DataStructs.M64RAW Tflue
    {
      get => a.Tflue;
      set => a.Tflue = value;
    }

    public override DataStructs.M64RAW Pdraft
    {
      get => a.Pdraft;
      set => a.Pdraft = value;
    }

    public override DataStructs.M64RAW Pgas
    {
      get => a.Pgas;
      set => a.Pgas = value;
    }

    public override DataStructs.M64RAW GasCOAuto
    {
      get => a.gasCOAuto;
      set => a.gasCOAuto = value;
    }

    public DataStructs.M64RAW Taux
    {
      get => a.Taux;
      set => a.Taux = value;
    }

    public DataStructs.M64RAW Tsen
    {
      get => a.Tsen;
      set => a.Tsen = value;
    }

    public DataStructs.M64RAW FlowRate
    {
      get => a.flow_rate;
      set => a.flow_rate = value;
    }

    public DataStructs.M64RAW VPitot
    {
      get => a.Vpitot;
      set => a.Vpitot = value;
    }

    public DataStructs.M64RAW VBattDBG
    {
      get => a.VbattDBG;
      set => a.VbattDBG = value;
    }

    public DataStructs.M64RAW CBattDBG
    {
      get => a.CbattDBG;
      set => a.CbattDBG = value;
    }

    public DataStructs.M64RAW LBattDBG
    {
      get => a.LbattDBG;
      set => a.LbattDBG = value;
    }

    public override DataStructs.DRAFT Draft
    {
      get => a.draft;
      set => a.draft = value;
    }

    public override DataStructs.SMOKE Smoke
    {
      get => a.smoke;
      set => a.smoke = value;
    }

    public override string SmokeToString
    {
      get => a.smoke.smokeAVG <= 0 || a.smoke.smokeAVG == byte.MaxValue ? LangConsts.DEFAULT_VALUE : a.smoke.smokeAVG.ToString();
    }

    public override DataStructs.AMBIENT_GAS AmbientGas
    {
      get => a.ambient_gas;
      set => a.ambient_gas = value;
    }

    public override DataStructs.TEMPERATURE Temperature
    {
      get => a.temperature;
      set => a.temperature = value;
    }

    public override DataStructs.PRESSURE Pressure
    {
      get => a.pressure;
      set => a.pressure = value;
    }

    public override DataStructs.IONIZATION Ionization
    {
      get => a.ionization;
      set => a.ionization = value;
    }

    public override DataStructs.PITOT Pitot
    {
      get => a.pitot;
      set => a.pitot = value;
    }

    public K2DataStructs.HEATED_PROBE HeatedProbe
    {
      get => a.heated_probe;
      set => a.heated_probe = value;
    }

    public override DataStructs.TIGHTNESS Tightness
    {
      get => a.tightness;
      set => a.tightness = value;
    }

    public override DataStructs.THERMAL_POWER ThermalPower
    {
      get => a.thermal_power;
      set => a.thermal_power = value;
    }

    public override DataStructs.M64RAW GetGasValue(int gasIndex)
    {
      DataStructs.M64RAW m64raw = new DataStructs.M64RAW();

      if (a.gas != null && gasIndex >= 0 && gasIndex < a.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        m64raw = a.gas[gasIndex];

      return m64raw;
    }

    public override void SetGasValue(int gasIndex, DataStructs.M64RAW value)
    {
      if (a.gas != null && gasIndex >= 0 && gasIndex < a.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        a.gas[gasIndex] = value;
    }

    public override m64 GetM64Gas(int gasIndex)
    {
      var result = new m64(false);

      if (a.gas != null && gasIndex >= 0 && gasIndex < a.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        result = new m64(a.gas[gasIndex]);

      return result;
    }

    public override byte[] ToRawByte()
    {
      return ToRawByte(a);
    }

    public override Analysis Copy()
    {
      return new K2Analysis(ToRawByte());
    }

    public override void CopyAuxiliaryMeasures(Analysis analysis)
    {
      if (!(analysis is K2Analysis k2Analysis))
        return;
      Draft = k2Analysis.Draft;
      Smoke = k2Analysis.Smoke;
      AmbientGas = k2Analysis.AmbientGas;
      Temperature = k2Analysis.Temperature;
      Pressure = k2Analysis.Pressure;
      Ionization = k2Analysis.Ionization;
      Pitot = k2Analysis.Pitot;
      Tightness = k2Analysis.Tightness;
      ThermalPower = k2Analysis.ThermalPower;
      HeatedProbe = k2Analysis.HeatedProbe;
    }
  }
}
