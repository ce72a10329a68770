/*
 * Builds the fixed catalogue of predefined fuels as FuelFixed records, in three regional blocks
 * (USA, EU, Brazil) produced one after another by a single lazy iterator. Each record carries a
 * Country, a display Nome, a Phase, a set of numeric figures and a Nomefisso key, and every record
 * is flagged Fisso. Ordering restarts for each block, so it ranks rows only within one Country.
 * OrderingBrazil is set on most EU and Brazil rows and forms its own sequence across both blocks.
 * Nothing is cached: every enumeration runs the body again and builds new objects, so edits to a
 * returned record are not seen by later enumerations.
 */
using EllaLio.Core.Data.Analyzer;
using Lang;
using sw.j1grpc;
using System.Collections.Generic;

namespace EllaLio.Core.J1
{
    /// <summary>
    /// AASW400 combustibili predefiniti
    /// ref. tavola 5.10 USA, 5.12 EU e 5.13 Brasile
    /// </summary>
    public class FuelsProvider
    {
        /// <summary>
        /// The yield return body runs only while a caller enumerates, and stopping early (for
        /// example with First or Take) leaves later rows unbuilt. The local counter is bumped by
        /// (order += 10), which evaluates to the new value, so the first row of each block gets 20,
        /// then 30, and so on. The USA block spans 20 to 200 over 19 rows, EU 20 to 180 over 17,
        /// and Brazil 20 to 140 over 13, giving 49 records. Inserting a row shifts Ordering for
        /// every later row in its block. In every row Hhv is larger than Lhv.
        /// </summary>
        public static IEnumerable<FuelFixed> GetFuels()
        {
            // USA
            int order = 10;
            
            // First USA row, so order moves from 10 to 20 and Ordering is 20. Apart from A1 and B,
            // its figures recur unchanged in the EU Gas naturale row, which uses the separate key
            // GAS_NAT_EU.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Gas naturale",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.028f,
                B = 0.009f,
                Co2t = 11.7f,
                Lhv = 50050,
                Hhv = 55550,
                Mair = 17.17f,
                Mh2o = 2.25f,
                Vdrygas = 11.94f,
                Rho = 0.68f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_NAT
            };
            
            // Ordering is 30. Every numeric field here matches the USA Diesel row below, and only
            // Nome and Nomefisso (OIL_NO2 against LSD_MI) tell the two apart. Editing one set of
            // figures leaves the other unchanged.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Olio #2",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.031f,
                B = 0.0066f,
                Co2t = 15.7f,
                Lhv = 42900,
                Hhv = 45700,
                Mair = 14.3f,
                Mh2o = 1.136f,
                Vdrygas = 10.34f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.OIL_NO2
            };

            // Ordering is 40. It shares A1 and B with Olio #2 but has lower Lhv and Hhv (41100 and
            // 43500 against 42900 and 45700). The key OIL_NO4 appears only in this row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Olio #4",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.031f,
                B = 0.0066f,
                Co2t = 15.8f,
                Lhv = 41100,
                Hhv = 43500,
                Mair = 13.8f,
                Mh2o = 0.973f,
                Vdrygas = 10.06f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.OIL_NO4
            };
            
            // Ordering is 50. The EU row Olio combustibile pairs with the separate key OIL_NO6_EU
            // and has different figures, for example Lhv 41300 against 39800 here.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Olio #6",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.035f,
                B = 0.0048f,
                Co2t = 16,
                Lhv = 39800,
                Hhv = 42200,
                Mair = 13.61f,
                Mh2o = 0.981f,
                Vdrygas = 9.97f,
                Rho = 950,
                
                Fisso = true,
                Nomefisso = FuelTrans.OIL_NO6
            };

            // Ordering is 60. Numerically a copy of Olio #2, and set apart from it by Nomefisso
            // LSD_MI. The EU Gasolio row uses LSD_MI_EU with its own figures (Lhv 42700).
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Diesel",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.031f,
                B = 0.0066f,
                Co2t = 15.7f,
                Lhv = 42900,
                Hhv = 45700,
                Mair = 14.3f,
                Mh2o = 1.136f,
                Vdrygas = 10.34f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.LSD_MI
            };

            // Ordering is 70. Except for A1 (0.035 here, 0.74 there), every figure matches the EU
            // Pellet 8% row, which is keyed WOOD_PEL_EU instead of WOOD_PEL.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Legno/Pellets 8%",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.035f,
                B = 0.0071f,
                Co2t = 19.01f,
                Lhv = 18150,
                Hhv = 19750,
                Mair = 6.02f,
                Mh2o = 0.66f,
                Vdrygas = 4.58f,
                Rho = 600,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_PEL
            };

            // Ordering is 80. B is 0 here, the only zero B in the catalogue. The EU Carbone row
            // shares Lhv, Hhv, Mair, Mh2o, Vdrygas and Rho but sets its own A1, B and Co2t.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Carbone",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.032f,
                B = 0,
                Co2t = 18.6f,
                Lhv = 31400,
                Hhv = 32300,
                Mair = 10.7f,
                Mh2o = 0.37f,
                Vdrygas = 8.14f,
                Rho = 1300,
                
                Fisso = true,
                Nomefisso = FuelTrans.COAL
            };

            // Ordering is 90. It has the same A1, B and Co2t as Olio #2 with slightly lower Lhv
            // and Hhv (42600 and 45400). The key BFUEL_5 is used by no other row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Bio-Fuel 5%",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.031f,
                B = 0.0066f,
                Co2t = 15.7f,
                Lhv = 42600,
                Hhv = 45400,
                Mair = 14.22f,
                Mh2o = 1.133f,
                Vdrygas = 10.64f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.BFUEL_5
            };

            // Ordering is 100. The Brazil row Bagaço de Cana repeats these figures except A1
            // (0.826) and Hhv (8834 against 8830), and it carries Nomefisso NONE rather than
            // WOOD_BAG.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Bagassa",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.04f,
                B = 0.0219f,
                Co2t = 20.45f,
                Lhv = 6950,
                Hhv = 8830,
                Mair = 2.5f,
                Mh2o = 0.779f,
                Vdrygas = 1.93f,
                Rho = 200,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_BAG
            };
            
            // Ordering is 110. Gas rows keep Rho in single figures (2.559 here), while liquid and
            // solid rows use values in the hundreds, so Rho is not on one scale across phases. EU
            // Butano differs from this row only in A1, B and Co2t.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Butano",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.028f,
                B = 0.0073f,
                Co2t = 14,
                Lhv = 45360,
                Hhv = 49150,
                Mair = 15.38f,
                Mh2o = 1.548f,
                Vdrygas = 10.99f,
                Rho = 2.559f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_BUT
            };
            
            // Ordering is 120. The EU Propano row reuses Lhv, Hhv, Mair, Mh2o, Vdrygas and Rho,
            // changes A1, B and Co2t (13.9 against 13.7), and is keyed GAS_PRO_EU.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Propano",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.028f,
                B = 0.0073f,
                Co2t = 13.7f,
                Lhv = 45950,
                Hhv = 49950,
                Mair = 15.61f,
                Mh2o = 1.638f,
                Vdrygas = 11.11f,
                Rho = 1.915f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_PRO
            };

            // Ordering is 130. Every numeric field equals the B20 row at the end of this block,
            // yet this row carries Nomefisso NONE, so only that later row holds the B20 key.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Bio-Fuel 20%",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.0313f,
                B = 0.0052f,
                Co2t = 15.52f,
                Lhv = 41806,
                Hhv = 44620,
                Mair = 14.04f,
                Mh2o = 1.152f,
                Vdrygas = 13.89f,
                Rho = 845,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 140. DIGESTER_GAS is also the key of the last EU row, so Nomefisso alone
            // matches two records and Country is needed to separate them. The EU row differs from
            // this one only in A1 and B.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Digester gas",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.0298f,
                B = 0.0076f,
                Co2t = 10.65f,
                Lhv = 21303,
                Hhv = 23644,
                Mair = 6.93f,
                Mh2o = 0.905f,
                Vdrygas = 7.02f,
                Rho = 1.158f,
                
                Fisso = true,
                Nomefisso = FuelTrans.DIGESTER_GAS
            };
            
            // Ordering is 150. The keys B100, B80, B50, LNG, KSN and B20 all reappear in the
            // Brazil block with the same figures except A1 and B, so a match by key alone returns
            // two rows.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "B100",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.0308f,
                B = 0.0053f,
                Co2t = 15.77f,
                Lhv = 37864,
                Hhv = 40528,
                Mair = 12.5f,
                Mh2o = 1.08f,
                Vdrygas = 12.42f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B100
            };

            // Ordering is 160. Across the blend rows the figures shift step by step, for example
            // Lhv goes 37864 at B100, 38872 here, 40382 at B50 and 41806 at B20.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "B80",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.0307f,
                B = 0.0056f,
                Co2t = 15.76f,
                Lhv = 38872,
                Hhv = 41562,
                Mair = 12.86f,
                Mh2o = 1.091f,
                Vdrygas = 12.01f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B80
            };

            // Ordering is 170. The Brazil B50 row repeats these numbers with A1 0.6872 and B
            // 0.0064.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "B50",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.0307f,
                B = 0.006f,
                Co2t = 15.73f,
                Lhv = 40382,
                Hhv = 43114,
                Mair = 13.4f,
                Mh2o = 1.108f,
                Vdrygas = 11.38f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B50
            };

            // Ordering is 180. Its Vdrygas of 16.93 is the largest in the catalogue, shared only
            // with the Brazil LNG row, which copies this row apart from A1 and B.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "LNG",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.0312f,
                B = 0.008f,
                Co2t = 11,
                Lhv = 49232,
                Hhv = 54610,
                Mair = 18.14f,
                Mh2o = 2.202f,
                Vdrygas = 16.93f,
                Rho = 0.736f,
                
                Fisso = true,
                Nomefisso = FuelTrans.LNG
            };

            // Ordering is 190. It is keyed KSN. The Brazil Kerosene row reuses the key and the
            // figures except A1 and B, while the Brazil row Querosene avião has Nomefisso NONE and
            // different figures.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "Kerosene",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.031f,
                B = 0.0053f,
                Co2t = 15.25f,
                Lhv = 43500,
                Hhv = 46500,
                Mair = 14.58f,
                Mh2o = 1.224f,
                Vdrygas = 14.36f,
                Rho = 790,
                
                Fisso = true,
                Nomefisso = FuelTrans.KSN
            };

            // Last USA row, so order reaches 200. It is numerically identical to Bio-Fuel 20%
            // above. Rho 845 occurs only in these two rows and in the Brazil B20 row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.USA,
                Nome = "B20",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.0313f,
                B = 0.0052f,
                Co2t = 15.52f,
                Lhv = 41806,
                Hhv = 44620,
                Mair = 14.04f,
                Mh2o = 1.152f,
                Vdrygas = 13.89f,
                Rho = 845,
                
                Fisso = true,
                Nomefisso = FuelTrans.B20
            };

            // EU
            order = 10;

            // Because order was reset to 10 just above, the EU block starts again at Ordering 20
            // and repeats values already used by USA rows. From here OrderingBrazil is set
            // explicitly; this row takes 1, and across the EU and Brazil rows each value from 1 to
            // 25 occurs exactly once. A1 is 0.66 here against 0.028 in the USA row of the same
            // name: EU and Brazil A1 values range from 0.551 to 1, while USA values stay between
            // 0.028 and 0.04.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 1,
                Country = e_FuelCountry.EU,
                Nome = "Gas naturale",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.66f,
                B = 0.01f,
                Co2t = 11.7f,
                Lhv = 50050,
                Hhv = 55550,
                Mair = 17.17f,
                Mh2o = 2.25f,
                Vdrygas = 11.94f,
                Rho = 0.68f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_NAT_EU
            };

            // Ordering is 30 and OrderingBrazil is 4, so the two sequences disagree. G.P.L. below
            // comes third by Ordering but second by OrderingBrazil.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 4,
                Country = e_FuelCountry.EU,
                Nome = "Propano",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.63f,
                B = 0.008f,
                Co2t = 13.9f,
                Lhv = 45950,
                Hhv = 49950,
                Mair = 15.61f,
                Mh2o = 1.638f,
                Vdrygas = 11.11f,
                Rho = 1.915f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_PRO_EU
            };

            // Ordering is 40 and OrderingBrazil is 2, so a sort on OrderingBrazil puts it right
            // after Gas naturale and before the Brazil row Bagaço de Cana (3). It has the same A1,
            // B and Co2t as EU Propano and EU Butano.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 2,
                Country = e_FuelCountry.EU,
                Nome = "G.P.L.",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.63f,
                B = 0.008f,
                Co2t = 13.9f,
                Lhv = 45730,
                Hhv = 49650,
                Mair = 15.52f,
                Mh2o = 1.602f,
                Vdrygas = 11.03f,
                Rho = 2.108f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_GPL
            };

            // Ordering is 50 and OrderingBrazil is 5. It is keyed GAS_BUT_EU, which is distinct
            // from the USA GAS_BUT, so each region's Butano row keeps its own key.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 5,
                Country = e_FuelCountry.EU,
                Nome = "Butano",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.63f,
                B = 0.008f,
                Co2t = 13.9f,
                Lhv = 45360,
                Hhv = 49150,
                Mair = 15.38f,
                Mh2o = 1.548f,
                Vdrygas = 10.99f,
                Rho = 2.559f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GAS_BUT_EU
            };

            // Ordering is 60 and OrderingBrazil is 6. Rho 880 and Vdrygas 10.34 match the USA
            // Diesel row, but Lhv, Hhv, Mair and Mh2o differ (Lhv 42700 against 42900).
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 6,
                Country = e_FuelCountry.EU,
                Nome = "Gasolio",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.68f,
                B = 0.007f,
                Co2t = 15.1f,
                Lhv = 42700,
                Hhv = 45500,
                Mair = 14.22f,
                Mh2o = 1.143f,
                Vdrygas = 10.34f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.LSD_MI_EU
            };

            // Ordering is 70 and OrderingBrazil is 7. It has the same Rho of 950 as USA Olio #6
            // but a higher Lhv (41300 against 39800).
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 7,
                Country = e_FuelCountry.EU,
                Nome = "Olio combustibile",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.68f,
                B = 0.007f,
                Co2t = 15.7f,
                Lhv = 41300,
                Hhv = 43720,
                Mair = 13.73f,
                Mh2o = 0.99f,
                Vdrygas = 10.06f,
                Rho = 950,
                
                Fisso = true,
                Nomefisso = FuelTrans.OIL_NO6_EU
            };

            // Ordering is 80 and OrderingBrazil is 8. Its key AIR_BUT is used by no other row, and
            // its Lhv of 28250 falls between the Digester gas and Propano values.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 8,
                Country = e_FuelCountry.EU,
                Nome = "Aria propanata",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.682f,
                B = 0.0069f,
                Co2t = 13.76f,
                Lhv = 28250,
                Hhv = 30700,
                Mair = 9.13f,
                Mh2o = 0.999f,
                Vdrygas = 6.77f,
                Rho = 1.57f,
                
                Fisso = true,
                Nomefisso = FuelTrans.AIR_BUT
            };

            // Ordering is 90 and OrderingBrazil is 9. The Brazil row Casca de arroz repeats every
            // figure from A1 to Vdrygas, but it has Phase solid, Rho 0 and Nomefisso NONE.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 9,
                Country = e_FuelCountry.EU,
                Nome = "Biogas",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.719f,
                B = 0.0086f,
                Co2t = 16.81f,
                Lhv = 19200,
                Hhv = 21250,
                Mair = 6.38f,
                Mh2o = 0.84f,
                Vdrygas = 5.82f,
                Rho = 1.097f,
                
                Fisso = true,
                Nomefisso = FuelTrans.BIOGAS
            };

            // Ordering is 100 and OrderingBrazil is 11. Number 10 goes to the EU Digester gas row
            // at the end of this block, so OrderingBrazil does not follow the order in which rows
            // are yielded.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 11,
                Country = e_FuelCountry.EU,
                Nome = "Pellet 8%",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.74f,
                B = 0.0071f,
                Co2t = 19.01f,
                Lhv = 18150,
                Hhv = 19750,
                Mair = 6.02f,
                Mh2o = 0.66f,
                Vdrygas = 4.58f,
                Rho = 600,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_PEL_EU
            };

            // Ordering is 110 and OrderingBrazil is 12. The key WOOD_20 appears only here.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 12,
                Country = e_FuelCountry.EU,
                Nome = "Legno 20%",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.761f,
                B = 0.0089f,
                Co2t = 18.93f,
                Lhv = 15450,
                Hhv = 17170,
                Mair = 5.27f,
                Mh2o = 0.7f,
                Vdrygas = 4.01f,
                Rho = 650,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_20
            };

            // Ordering is 120 and OrderingBrazil is 13. Its A1 of 0.802 is the largest in the EU
            // block.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 13,
                Country = e_FuelCountry.EU,
                Nome = "Cippato",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.802f,
                B = 0.0108f,
                Co2t = 20.56f,
                Lhv = 11950,
                Hhv = 13565,
                Mair = 4.2f,
                Mh2o = 0.66f,
                Vdrygas = 3.25f,
                Rho = 300,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_CHIP
            };

            // Ordering is 130 and OrderingBrazil is 14, with the Brazil row Carvão mineral (15)
            // following it in that sequence. Unlike USA Carbone, its B is nonzero (0.0023).
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 14,
                Country = e_FuelCountry.EU,
                Nome = "Carbone",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.762f,
                B = 0.0023f,
                Co2t = 19.06f,
                Lhv = 31400,
                Hhv = 32300,
                Mair = 10.7f,
                Mh2o = 0.37f,
                Vdrygas = 8.14f,
                Rho = 1300,
                
                Fisso = true,
                Nomefisso = FuelTrans.COAL_EU
            };

            // Ordering is 140 and OrderingBrazil is 16. The key WOOD_ON is used only here.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 16,
                Country = e_FuelCountry.EU,
                Nome = "Nocciolino oliva",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.749f,
                B = 0.0065f,
                Co2t = 19.33f,
                Lhv = 18780,
                Hhv = 20309,
                Mair = 6.29f,
                Mh2o = 0.626f,
                Vdrygas = 4.79f,
                Rho = 550,
                
                Fisso = true,
                Nomefisso = FuelTrans.WOOD_ON
            };

            // Ordering is 150 and OrderingBrazil is 18. It is keyed COG, while the Brazil row
            // whose Nome is "COG" carries Nomefisso NONE and different figures, so Nome and
            // Nomefisso do not line up across blocks. Its Co2t of 31.55 is the highest in the
            // catalogue.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 18,
                Country = e_FuelCountry.EU,
                Nome = "CO off-gas",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.775f,
                B = 0.0012f,
                Co2t = 31.55f,
                Lhv = 8610,
                Hhv = 8735,
                Mair = 2.21f,
                Mh2o = 0.051f,
                Vdrygas = 2.14f,
                Rho = 1.118f,
                
                Fisso = true,
                Nomefisso = FuelTrans.COG
            };

            // Ordering is 160, and no OrderingBrazil is set, so that property keeps whatever
            // initial value FuelFixed gives it. Rho is -0.1 here, the same as in Benzina below.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.EU,
                Nome = "Lolla riso Basmati",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.777f,
                B = 0.0068f,
                Co2t = 20.74f,
                Lhv = 12558,
                Hhv = 13633,
                Mair = 4.07f,
                Mh2o = 0.44f,
                Vdrygas = 3.15f,
                Rho = -0.1f,
                
                Fisso = true,
                Nomefisso = FuelTrans.SBH
            };

            // Ordering is 170 and OrderingBrazil is 21. Lhv, Hhv, Mair, Mh2o and Vdrygas match the
            // Brazil row Querosene avião, while A1, B and Co2t differ.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 21,
                Country = e_FuelCountry.EU,
                Nome = "Benzina",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.692f,
                B = 0.0058f,
                Co2t = 15,
                Lhv = 44000,
                Hhv = 47200,
                Mair = 14.73f,
                Mh2o = 1.296f,
                Vdrygas = 10.64f,
                Rho = -0.1f,
                
                Fisso = true,
                Nomefisso = FuelTrans.GASOL
            };

            // Last EU row, so order reaches 180. OrderingBrazil 10 places it between Biogas (9)
            // and Pellet 8% (11) even though it is yielded last. It shares the DIGESTER_GAS key
            // with the USA row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 10,
                Country = e_FuelCountry.EU,
                Nome = "Digester gas",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.695f,
                B = 0.0085f,
                Co2t = 10.65f,
                Lhv = 21303,
                Hhv = 23644,
                Mair = 6.93f,
                Mh2o = 0.905f,
                Vdrygas = 7.02f,
                Rho = 1.158f,
                
                Fisso = true,
                Nomefisso = FuelTrans.DIGESTER_GAS
            };

            // BRAZIL
            order = 10;

            // Because order is reset again just above, the Brazil rows run from Ordering 20 to
            // 140. This row and the six after it all have Rho 0 and Nomefisso NONE, so none of
            // these seven rows can be told apart by Nomefisso.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 19,
                Country = e_FuelCountry.BRAZIL,
                Nome = "COG",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.551f,
                B = 0.0097f,
                Co2t = 9.51f,
                Lhv = 44800,
                Hhv = 52253,
                Mair = 12.93f,
                Mh2o = 2.232f,
                Vdrygas = 8.88f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 30 and OrderingBrazil is 20. Its A1 of 1 is the highest in the
            // catalogue, and its Lhv of 3820 is the lowest.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 20,
                Country = e_FuelCountry.BRAZIL,
                Nome = "MG",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 1,
                B = 0.0054f,
                Co2t = 25.97f,
                Lhv = 3820,
                Hhv = 4079,
                Mair = 1.02f,
                Mh2o = 0.106f,
                Vdrygas = 1.33f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 40 and OrderingBrazil is 3, which places it between G.P.L. (2) and EU
            // Propano (4) in the combined sequence. Its figures match USA Bagassa apart from A1
            // and Hhv.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 3,
                Country = e_FuelCountry.BRAZIL,
                Nome = "Bagaço de Cana",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.826f,
                B = 0.0219f,
                Co2t = 20.45f,
                Lhv = 6950,
                Hhv = 8834,
                Mair = 2.5f,
                Mh2o = 0.779f,
                Vdrygas = 1.93f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 50 and OrderingBrazil is 15. Its Lhv of 15370 is about half that of
            // either Carbone row (31400), so its figures are its own rather than a copy of those
            // rows.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 15,
                Country = e_FuelCountry.BRAZIL,
                Nome = "Carvão mineral",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.886f,
                B = 0.0039f,
                Co2t = 18.92f,
                Lhv = 15370,
                Hhv = 16120,
                Mair = 5.76f,
                Mh2o = 0.303f,
                Vdrygas = 4.37f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 60 and OrderingBrazil is 22. Its figures appear in no other row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 22,
                Country = e_FuelCountry.BRAZIL,
                Nome = "Etanol",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.692f,
                B = 0.0086f,
                Co2t = 15.02f,
                Lhv = 26300,
                Hhv = 29700,
                Mair = 8.97f,
                Mh2o = 1.179f,
                Vdrygas = 6.48f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 70 and OrderingBrazil is 23. It is separate from the Kerosene row later
            // in this block, which has the KSN key and an Lhv of 43500 against 44000 here.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 23,
                Country = e_FuelCountry.BRAZIL,
                Nome = "Querosene avião",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.68f,
                B = 0.007f,
                Co2t = 14.6f,
                Lhv = 44000,
                Hhv = 47200,
                Mair = 14.73f,
                Mh2o = 1.296f,
                Vdrygas = 10.64f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 80 and OrderingBrazil is 17, which places it between Nocciolino oliva
            // (16) and CO off-gas (18). Each row is its own literal, so changing the EU Biogas
            // figures does not change this row.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 17,
                Country = e_FuelCountry.BRAZIL,
                Nome = "Casca de arroz",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_SOLID,
                A1 = 0.719f,
                B = 0.0086f,
                Co2t = 16.81f,
                Lhv = 19200,
                Hhv = 21250,
                Mair = 6.38f,
                Mh2o = 0.84f,
                Vdrygas = 5.82f,
                Rho = 0,
                
                Fisso = true,
                Nomefisso = FuelTrans.NONE
            };

            // Ordering is 90 and OrderingBrazil is 25, the last value of that sequence. From this
            // row on, Rho is nonzero again and the Nomefisso keys reuse the USA ones.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 25,
                Country = e_FuelCountry.BRAZIL,
                Nome = "B100",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.6924f,
                B = 0.0057f,
                Co2t = 15.77f,
                Lhv = 37864,
                Hhv = 40528,
                Mair = 12.5f,
                Mh2o = 1.08f,
                Vdrygas = 12.42f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B100
            };

            // Ordering is 100. No OrderingBrazil is set here, nor on B50, LNG or Kerosene below;
            // in this group only B100 and B20 get one.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.BRAZIL,
                Nome = "B80",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.6893f,
                B = 0.006f,
                Co2t = 15.76f,
                Lhv = 38872,
                Hhv = 41562,
                Mair = 12.86f,
                Mh2o = 1.091f,
                Vdrygas = 12.01f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B80
            };

            // Ordering is 110. A1 goes from 0.6924 at B100 to 0.6893 at B80 and 0.6872 here, then
            // rises to 0.7015 at B20, so the series does not move in one direction.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.BRAZIL,
                Nome = "B50",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.6872f,
                B = 0.0064f,
                Co2t = 15.73f,
                Lhv = 40382,
                Hhv = 43114,
                Mair = 13.4f,
                Mh2o = 1.108f,
                Vdrygas = 11.38f,
                Rho = 880,
                
                Fisso = true,
                Nomefisso = FuelTrans.B50
            };

            // Ordering is 120. It has the same key, LNG, as the USA row, and only A1 (0.7268) and
            // B (0.0089) differ.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.BRAZIL,
                Nome = "LNG",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_GAS,
                A1 = 0.7268f,
                B = 0.0089f,
                Co2t = 11,
                Lhv = 49232,
                Hhv = 54610,
                Mair = 18.14f,
                Mh2o = 2.202f,
                Vdrygas = 16.93f,
                Rho = 0.736f,
                
                Fisso = true,
                Nomefisso = FuelTrans.LNG
            };

            // Ordering is 130. It is keyed KSN like the USA Kerosene row, with A1 0.6959 and B
            // 0.0057.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                Country = e_FuelCountry.BRAZIL,
                Nome = "Kerosene",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.6959f,
                B = 0.0057f,
                Co2t = 15.25f,
                Lhv = 43500,
                Hhv = 46500,
                Mair = 14.58f,
                Mh2o = 1.224f,
                Vdrygas = 14.36f,
                Rho = 790,
                
                Fisso = true,
                Nomefisso = FuelTrans.KSN
            };

            // Last row yielded, so order reaches 140. OrderingBrazil is 24, so B20 sorts before
            // B100 (25) in that sequence. After this row the iterator ends and enumeration stops.
            yield return new FuelFixed()
            {
                Ordering = (order += 10),
                OrderingBrazil = 24,
                Country = e_FuelCountry.BRAZIL,
                Nome = "B20",
                Phase = COMB_PHASE_ENUM.COMB_PHASE_LIQUID,
                A1 = 0.7015f,
                B = 0.0056f,
                Co2t = 15.52f,
                Lhv = 41806,
                Hhv = 44620,
                Mair = 14.04f,
                Mh2o = 1.152f,
                Vdrygas = 13.89f,
                Rho = 845,
                
                Fisso = true,
                Nomefisso = FuelTrans.B20
            };
        }
    }
}
