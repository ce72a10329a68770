/*
 * Merges numbered strings from per-language text files in a folder into one semicolon-separated
 * lang.csv in the working directory. Main loads each matching file into a map from language code
 * to id and text, then writes one row per id across all loaded languages. Exit codes are 0 on
 * success, 2 without a folder argument and 1 on any exception, and the finally block waits for a
 * key in every case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LangExporter {
	class Program {
		static int Main(string[] args) {
			try {
				string destFile = "lang.csv";
				Version ver = Assembly.GetExecutingAssembly().GetName().Version;
				Console.WriteLine($"LangExporter v{ver?.Major}.{ver?.Minor}. Exporting to {destFile}");
				if(args.Length == 0) {
					PrintUsage();
					return 2;
				}
				// The old output is deleted before parsing, so a run that fails leaves no lang.csv
				// behind.
				if (File.Exists(destFile)) File.Delete(destFile);
				int startIndex = 0;
				int endIndex = int.MaxValue;
				if(args.Length > 1) startIndex = int.Parse(args[1]);
				if(args.Length > 2) endIndex = int.Parse(args[2]);
				List<string> filters = new List<string>();
				// Filters are upper-cased but file codes are not, so a filter matches only an
				// upper-case file name such as lang_ENG.txt.
				if(args.Length > 3) filters = args[3].Split(',').Select(l => l.Trim().ToUpperInvariant()).ToList();
				var langs = new Dictionary<string, Dictionary<int, string>>();
				Directory.GetFiles(args[0], "*.txt").ToList().ForEach(file => {
					string langCode = Path.GetFileNameWithoutExtension(file).Replace("lang_", "");
					if (filters.Count == 0 || filters.Contains(langCode)) {
						langs[langCode] = new Dictionary<int, string>();
						File.ReadAllLines(file).ToList().ForEach(line => {
							// Each kept line is an id, a space, then the text; lines starting with
							// // and lines without a space are skipped.
							if (!line.StartsWith("//") && line.IndexOf(' ') >= 0) {
								int lid = int.Parse(line.Remove(line.IndexOf(' ')));
								langs[langCode][lid] = line.Substring(line.IndexOf(' ') + 1);
							}
						});
					}
				});
				// Throws, and so exits with 1, when no file was loaded or a loaded file has no
				// entries.
				int maxIndex = langs.Max(lang => lang.Value.Max(line => line.Key));
				int count = 0;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(string.Join(";",langs.Keys)+"\r\n");
				for(int i=1;i<=maxIndex;i++) {
					if (i >= startIndex && i <= endIndex) {
						count++;
						foreach (var lang in langs) {
							// Ids are zero-padded to four digits, so 42 is written as "0042 ".
							sb.Append(i.ToString().PadLeft(4, '0') + " ");
							if (lang.Value.ContainsKey(i)) sb.Append(lang.Value[i]);
							sb.Append(';');
						}
						sb.Append("\r\n");
					}
				}
				File.WriteAllText(destFile, sb.ToString(), System.Text.Encoding.UTF8);
				Console.WriteLine($"Exported {count} words into {destFile}");
				return 0;
			} catch(Exception e) {
				Console.WriteLine("Error " + e.Message);
				return 1;
			} finally {
				Console.WriteLine("Press any key to exit...");
				Console.ReadKey();
			}
		}

		private static void PrintUsage() {
			Console.WriteLine("Usage: LangExporter <path-to-txt-lang-files> [START-INDEX END-INDEX] [LANG_FILTER_1,LANG_FILTER_2,...]");
			Console.WriteLine("Example: LangExporter C:\\sw.lang\\Res\\Transl 4001 4999 ENG,ITA,GER");
		}
	}
}
