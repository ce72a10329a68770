using EllaLio.Core.J1;

using MITEVEX.Lang;

using MITEVEX.Utility.Core;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.Core.Data.Utils
{
    /// <summary>Database tables names and columns</summary>
    public class DBTables
    {
        public class AnalyzerDB
        {
            /// <summary>Table name from database</summary>
            public static string TableName = "autoassist_analyzers";
            /// <summary>Every table has it's primary key. Every Row in the table has UNIQUE key value</summary>
            public static string IdColumn = "an_id";
            /// <summary>General identification data and configuration blob</summary>
            public static string RawByte = "an_raw_bytes";
            public static string Model = "an_model";
            public static string SerialNumber = "an_sn";
            /// <summary>example 1.22 </summary>
            public static string Firmware = "an_fw";
            public static string Family = "an_family";
        }

        public class Plant
        {
            /// <summary>Table name Plant from database, holding data from the instrument which made last measurement.</summary>
            public static string TableName = "autoassist_tabelle";
            /// <summary>Primary key of Every Row in the table has UNIQUE key value</summary>
            public static string IdColumn = "ta_id";
            public static string Version = "ta_version";
            public static string VersionPlant = "ta_vers_imp";
            public static string Fuel = "ta_brenn";
        }

        public class Analysis
        {
            /// <summary>Table name from database with stored measurement data</summary>
            public static string TableName = "autoassist_messung";
            /// <summary>Every table has it's primary key. Every Row in the table has UNIQUE key value</summary>
            public static string IdColumn = "ms_id";
            /// <summary>Measurement results blob from complete set of raw sensors data</summary>
            public static string RawByte = "ms_analyse_result_raw_bytes";
            /// <summary>Measurement results blob from complete set of calculated quantities</summary>
            public static string RawByteCalculation = "ms_analyse_result_raw_calc_bytes";
            public static string Version = "ms_version";
            public static string VersionCalc = "ms_vers_calc";
        }
    }

    public class FixedSizedQueue<T>
    {
        private ConcurrentQueue<T> q = new ConcurrentQueue<T>();
        private int limit;
        public FixedSizedQueue(int limit) { this.limit = limit; }
        public int Limit { get => limit; set => limit = value; }

        public int Count => q.Count;

        public void Enqueue(T obj)
        {
            q.Enqueue(obj);
            while (q.Count > limit && q.TryDequeue(out T overflow)) ;
        }

        public void Clear()
        {
            while (Count > 0)
                q.TryDequeue(out T overflow);
        }

        public List<T> ToList()
        {
            return q.ToList();
        }

        public T Last()
        {
            int count = Count;
            if (count > 0)
                return q.Last();
            return default;
        }
    }
}
