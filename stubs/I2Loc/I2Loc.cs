// Stand-in for I2 Localization (Inter Illusion): language sources read from CSV (Key,Type,Desc,<languages>...), term lookup in the current language.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	public enum eSpreadsheetUpdateMode { Merge }

	public class LanguageSource
	{
		// Terms match whatever their case, as the game spells some of them both ways (KEY_machinegun, KEY_Machinegun).
		internal readonly Dictionary<string, Dictionary<string, string>> m_Terms = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

		// Merges the CSV: its non-empty texts replace those of the same term; returns the errors (none).
		public string Import_CSV(string Category, string CSVstring, eSpreadsheetUpdateMode UpdateMode, char Separator = ',')
		{
			List<List<string>> rows = ReadCSV(CSVstring, Separator);
			if (rows.Count == 0)
			{
				return string.Empty;
			}
			List<string> header = rows[0];
			for (int r = 1; r < rows.Count; r++)
			{
				List<string> row = rows[r];
				if (row[0].Length == 0)
				{
					continue;
				}
				Dictionary<string, string> texts;
				if (!m_Terms.TryGetValue(row[0], out texts))
				{
					m_Terms[row[0]] = texts = new Dictionary<string, string>();
				}
				for (int c = 3; c < header.Count && c < row.Count; c++)
				{
					if (row[c].Length > 0)
					{
						texts[header[c]] = row[c];
					}
				}
			}
			return string.Empty;
		}

		static List<List<string>> ReadCSV(string text, char separator)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i <= text.Length; i++)
			{
				char c = i < text.Length ? text[i] : '\n';
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
					{
						cell.Append('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						cell.Append(c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == separator || c == '\n')
				{
					row.Add(cell.ToString().TrimEnd('\r'));
					cell.Clear();
					if (c == '\n')
					{
						if (row.Count > 1 || row[0].Length > 0)
						{
							rows.Add(row);
						}
						row = new List<string>();
					}
				}
				else
				{
					cell.Append(c);
				}
			}
			return rows;
		}
	}

	public static class LocalizationManager
	{
		internal const string CSVPath = "SeldeTroData/game_variable_api_files/cdn_files/LocalizationData/LocalizationCSV";
		internal static string CurrentLanguage = "English";
		static List<LanguageSource> s_Sources;

		public static List<LanguageSource> Sources
		{
			get
			{
				if (s_Sources == null)
				{
					UpdateSources();
				}
				return s_Sources;
			}
		}

		// The game's only language source is its localisation CSV, shipped as a resource.
		public static void UpdateSources()
		{
			LanguageSource source = new LanguageSource();
			TextAsset csv = Resources.Load<TextAsset>(CSVPath);
			if (csv != null)
			{
				source.Import_CSV(string.Empty, csv.text.Replace("\r\n", "\n"), eSpreadsheetUpdateMode.Merge, ',');
			}
			s_Sources = new List<LanguageSource> { source };
		}

		// Refreshes the Localize components; the game has none, its scripts ask ScriptLocalization for each text.
		public static void LocalizeAll(bool Force = false)
		{
		}

		internal static string GetTermTranslation(string Term)
		{
			foreach (LanguageSource source in Sources)
			{
				Dictionary<string, string> texts;
				string text;
				if (Term != null && source.m_Terms.TryGetValue(Term, out texts) && texts.TryGetValue(CurrentLanguage, out text))
				{
					return text;
				}
			}
			return Term;
		}
	}

	public static class ScriptLocalization
	{
		public static string Get(string Term, bool FixForRTL = true)
		{
			return LocalizationManager.GetTermTranslation(Term);
		}
	}
}
