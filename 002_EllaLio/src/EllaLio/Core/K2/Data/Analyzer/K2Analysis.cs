/*
 * Holds one K2DataStructs.ANALYSIS struct and exposes its fields through the Analysis base
 * properties, plus K2-only readings such as Taux, FlowRate and HeatedProbe. Every property reads
 * or writes that one struct, so setter changes show up in what ToRawByte serializes. An instance
 * starts empty, from an existing struct, or from a raw byte buffer, and Copy builds a new one by
 * serializing to bytes and decoding them again. Gas readings go through index accessors that
 * bound-check the index.
 */
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;
using System;

namespace EllaLio.Core.K2.Data.Analyzer
{
  public class K2Analysis : Analysis
  {
    /// <summary>
    /// Backing value for every property; as a struct field, setters such as data.number = value
    /// change it in place.
    /// </summary>
    private K2DataStructs.ANALYSIS data;

    //new constructor
    //------------------------------------------------------------------------
    public K2Analysis()
    {
      data = new K2DataStructs.ANALYSIS
      {
      };
    }

    //copy constructor
    //------------------------------------------------------------------------
    public K2Analysis(ref K2DataStructs.ANALYSIS i)
    {
      // Assigning copies the struct, but reference-type members such as the gas array stay shared
      // with the caller's value.
      data = i;
    }

    //raw data constructor
    //------------------------------------------------------------------------
    public K2Analysis(byte[] rawData)
    {
      data = FromRawByte<K2DataStructs.ANALYSIS>(rawData);
    }

    public override ushort Number
    {
      get => data.number;
      set => data.number = value;
    }

    public override byte Version
    {
      get => data.version;
      set => data.version = value;
    }

    public override DataStructs.DATE Date
    {
      get => data.date;
      set => data.date = value;
    }

    public override DATA_LOGGER_MODE_ENUM Mode
    {
      get => data.mode;
      set => data.mode = value;
    }

    public override byte AnalysisStatus
    {
      get => data.analysisStatus;
      set => data.analysisStatus = value;
    }

    public override DataStructs.M64RAW Tair
    {
      get => data.Tair;
      set => data.Tair = value;
    }

    public override DataStructs.M64RAW Tflue
    {
      get => data.Tflue;
      set => data.Tflue = value;
    }

    public override DataStructs.M64RAW Pdraft
    {
      get => data.Pdraft;
      set => data.Pdraft = value;
    }

    public override DataStructs.M64RAW Pgas
    {
      get => data.Pgas;
      set => data.Pgas = value;
    }

    public override DataStructs.M64RAW GasCOAuto
    {
      get => data.gasCOAuto;
      set => data.gasCOAuto = value;
    }

    public DataStructs.M64RAW Taux
    {
      get => data.Taux;
      set => data.Taux = value;
    }

    public DataStructs.M64RAW Tsen
    {
      get => data.Tsen;
      set => data.Tsen = value;
    }

    public DataStructs.M64RAW FlowRate
    {
      get => data.flow_rate;
      set => data.flow_rate = value;
    }

    public DataStructs.M64RAW VPitot
    {
      get => data.Vpitot;
      set => data.Vpitot = value;
    }

    public DataStructs.M64RAW VBattDBG
    {
      get => data.VbattDBG;
      set => data.VbattDBG = value;
    }

    public DataStructs.M64RAW CBattDBG
    {
      get => data.CbattDBG;
      set => data.CbattDBG = value;
    }

    public DataStructs.M64RAW LBattDBG
    {
      get => data.LbattDBG;
      set => data.LbattDBG = value;
    }

    public override DataStructs.DRAFT Draft
    {
      get => data.draft;
      set => data.draft = value;
    }

    public override DataStructs.SMOKE Smoke
    {
      get => data.smoke;
      set => data.smoke = value;
    }

    public override string SmokeToString
    {
      // Shows LangConsts.DEFAULT_VALUE when smokeAVG is zero or below or equals byte.MaxValue
      // (255), otherwise the number as text; for example 3 gives "3" and 255 gives the default.
      get => data.smoke.smokeAVG <= 0 || data.smoke.smokeAVG == byte.MaxValue ? LangConsts.DEFAULT_VALUE : data.smoke.smokeAVG.ToString();
    }

    public override DataStructs.AMBIENT_GAS AmbientGas
    {
      get => data.ambient_gas;
      set => data.ambient_gas = value;
    }

    public override DataStructs.TEMPERATURE Temperature
    {
      get => data.temperature;
      set => data.temperature = value;
    }

    public override DataStructs.PRESSURE Pressure
    {
      get => data.pressure;
      set => data.pressure = value;
    }

    public override DataStructs.IONIZATION Ionization
    {
      get => data.ionization;
      set => data.ionization = value;
    }

    public override DataStructs.PITOT Pitot
    {
      get => data.pitot;
      set => data.pitot = value;
    }

    public K2DataStructs.HEATED_PROBE HeatedProbe
    {
      get => data.heated_probe;
      set => data.heated_probe = value;
    }

    public override DataStructs.TIGHTNESS Tightness
    {
      get => data.tightness;
      set => data.tightness = value;
    }

    public override DataStructs.THERMAL_POWER ThermalPower
    {
      get => data.thermal_power;
      set => data.thermal_power = value;
    }

    public override DataStructs.M64RAW GetGasValue(int gasIndex)
    {
      // Returned unchanged as a default-initialized reading when the index check below fails.
      DataStructs.M64RAW m64raw = new DataStructs.M64RAW();

      // The index must fall within both the array length and K2AnalyzerData.SENSORS_COUNT; for
      // example, with a 10-element array and a count of 8, index 8 yields the default.
      if (data.gas != null && gasIndex >= 0 && gasIndex < data.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        m64raw = data.gas[gasIndex];

      return m64raw;
    }

    public override void SetGasValue(int gasIndex, DataStructs.M64RAW value)
    {
      // An out-of-range index or a null array makes the write a silent no-op, with no exception.
      if (data.gas != null && gasIndex >= 0 && gasIndex < data.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        data.gas[gasIndex] = value;
    }

    public override m64 GetM64Gas(int gasIndex)
    {
      // Fallback returned when the same index check fails.
      var result = new m64(false);

      if (data.gas != null && gasIndex >= 0 && gasIndex < data.gas.Length && gasIndex < K2AnalyzerData.SENSORS_COUNT)
        result = new m64(data.gas[gasIndex]);

      return result;
    }

    public override byte[] ToRawByte()
    {
      return ToRawByte(data);
    }

    public override Analysis Copy()
    {
      // Going through the byte form gives the new instance its own struct, built by the raw data
      // constructor.
      return new K2Analysis(ToRawByte());
    }

    public override void CopyAuxiliaryMeasures(Analysis analysis)
    {
      // Any Analysis that is not a K2Analysis leaves this instance untouched.
      if (!(analysis is K2Analysis k2Analysis))
        return;
      // Only the auxiliary measurement groups are copied; Number, Version, Date, Mode, the M64RAW
      // readings and the gas array keep their current values.
      Draft = k2Analysis.Draft;
      Smoke = k2Analysis.Smoke;
      AmbientGas = k2Analysis.AmbientGas;
      Temperature = k2Analysis.Temperature;
      Pressure = k2Analysis.Pressure;
      Ionization = k2Analysis.Ionization;
      Pitot = k2Analysis.Pitot;
      Tightness = k2Analysis.Tightness;
      ThermalPower = k2Analysis.ThermalPower;
      // HeatedProbe exists only on K2Analysis, which is why the type check above is needed.
      HeatedProbe = k2Analysis.HeatedProbe;
    }
  }
}
