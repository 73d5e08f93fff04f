/*
 * Turns ASX playlist text into a PlaylistASX by regular-expression matching rather than XML
 * parsing. FromPath and FromStream both read the whole input into a string for FromString, which
 * reads the playlist title, splits out entry blocks, pairs each ref href with its entry's title,
 * resolves relative local paths and adds the tracks in document order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZenteTo.Playlists {
	public abstract class ASXBuilder {

		/// <summary>
		/// A missing file throws FileNotFoundException up front. The path is passed on so that
		/// relative entries resolve against its folder.
		/// </summary>
		public static PlaylistASX FromPath(String fileName) {
			PlaylistASX playlist = null;
			if (!File.Exists(fileName)) {
				throw new FileNotFoundException();
			}
			using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
				playlist = FromStream(fs, fileName);
			}
			return playlist;
		}

		public static PlaylistASX FromStream(Stream inStream) {
			return FromStream(inStream, "");
		}

		private static PlaylistASX FromStream(Stream inStream, String filePath) {
			string xmlString = "";
			// Disposing the reader also closes inStream, so the caller's stream can't be used
			// after this call.
			using (var sr = new StreamReader(inStream)) {
				xmlString = sr.ReadToEnd();
			}
			return FromString(xmlString, filePath);
		}

		private static PlaylistASX FromString(String inStr, String filePath) {
			PlaylistASX output = null;
			string basePath = "";
			if (!String.IsNullOrEmpty(filePath)) {
				basePath = Path.GetDirectoryName(filePath);
			}
			List<System.Tuple<string, string>> files = new List<System.Tuple<string, string>>();
			string playlistTitle = GetTitleTagValue(inStr);
			Regex titlePattern = new Regex(@"(?i)(<title>(?<titulo>.+)</title>){1}");
			// Only the exact form <ref href="..."/> matches, with no space before the slash. The
			// lazy group stops at the first closing quote.
			Regex refPattern = new Regex(@"(?i)(<ref href=""(?<href>.+?)""/>)");
			foreach (string entryTag in GetEntryTags(inStr)) {
				string[] hrefs = refPattern.Matches(entryTag)
											 .Cast<Match>()
											 .Where(mHref => mHref.Success && !string.IsNullOrEmpty(mHref.Groups["href"].Value))
											 .Select(mHref => mHref.Groups["href"].Value)
											 .ToArray();
				// When an entry has no title, the group value is empty, so its tracks get an empty
				// title.
				Match mTitle = titlePattern.Match(entryTag);
				String titleValue = "";
				if (mTitle.Groups["titulo"] != null) {
					titleValue = mTitle.Groups["titulo"].Value;
				}
				foreach (string entryRefHref in hrefs) {
					string actualPath = entryRefHref;
					// Relative local paths are joined to the playlist folder: C:\lists\p.asx with
					// music\a.mp3 gives C:\lists\music\a.mp3. Without a file path, basePath is
					// empty and the href is kept as it is.
					if (PlaylistTrack.CheckIfLocalFile(entryRefHref)) {
						if (!Path.IsPathRooted(entryRefHref)) {
							actualPath = Path.Combine(basePath, entryRefHref);
						}
					}
					files.Add(new System.Tuple<string, string>(actualPath, titleValue));
				}
			}
			output = new PlaylistASX(filePath, playlistTitle);
			foreach (var tuple in files) {
				output.Add(tuple.Item1, tuple.Item2, -1);
			}
			return output;
		}

		private static string GetTitleTagValue(string xmlRawText) {
			// Line breaks are removed because . does not match a newline. The lazy group returns
			// the first title found anywhere in the text.
			string cleanXmlText = xmlRawText.Replace("\n", "").Replace("\r", "");
			Regex titlePattern = new Regex(@"(?i)\<title\>(.+?)\</title\>(?-i)");
			Match matchTitleEntry = titlePattern.Match(cleanXmlText);
			if (matchTitleEntry.Success) {
				return matchTitleEntry.Groups[1].Value;
			}
			return string.Empty;
		}

		private static IList<string> GetEntryTags(string xmlRawText) {
			string cleanXmlText = xmlRawText.Replace("\n", "").Replace("\r", "");
			Regex entryPattern = new Regex(@"(?i)\<entry\>(.+?)\</entry\>(?-i)");
			List<string> results = new List<string>();
			foreach (Match matchEntryEntry in entryPattern.Matches(cleanXmlText)) {
				results.Add(matchEntryEntry.Groups[1].Value);
			}
			return results;
		}

		public const string FileExtension = ".asx";
		public const PlaylistFormat Format = PlaylistFormat.ASX;
	}
}
