/*
 * Parses an update file path into a device type, supported model names and a version by matching a
 * fixed file name pattern against it. Two instances are treated as equal when their paths are
 * identical.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Evbeto.AIP.Helpers
{
	public class UpdateFileInfo
	{
		/// <summary>
		/// The pattern is unanchored and is matched against the whole path: group 1 is a
		/// three-letter model code, and groups 2 and 3 are three-digit numbers.
		/// </summary>
		public static Regex FilenameRegex = new Regex(@"DortaLix([A-Z]{3})(\d{3})_(\d{3})\.udp");

		private static Dictionary<string, string[]> ModelsByModelCode = new Dictionary<string, string[]>()
		{
			{"emi", new []{ "AIP-4010" }},
			{"str", new []{ "AIP-STREAMER" }},
			{"rep", new []{ "AIP-3010" }},
			{"pla", new []{ "AIP-PLAYER" }},
			{"son", new []{ "SONORA-5AIP", "SONORA-5AIPX" }},
			{"mic", new []{ "AIP-1020" }},
			{"spl", new []{ "AIP-SPL" }},
			{"gat", new []{ "AIP-GATE" }},
			{"iod", new []{ "AIP-IO" }},
		};

		/// <summary>
		/// Several codes share a type, so Type alone cannot tell those models apart; use
		/// SupportedModels to distinguish them.
		/// </summary>
		private static Dictionary<string, DeviceType> TypesByModelCode = new Dictionary<string, DeviceType>()
		{
			{"emi", DeviceType.Emitter},
			{"str", DeviceType.Emitter},
			{"rep", DeviceType.Player},
			{"pla", DeviceType.Player},
			{"son", DeviceType.Player},
			{"mic", DeviceType.Microphone},
			{"spl", DeviceType.SPL},
			{"gat", DeviceType.WebServer},
			{"iod", DeviceType.InputOutput},
		};

		/// <summary>
		/// Supported models identified by the model name ```ModeName``` property in <see cref="IDevice;" />.
		/// Use ```Any()``` to determine if a specific model is supported
		/// </summary>
		public IEnumerable<string> SupportedModels { get; }

		/// <summary>
		/// The path of the update file
		/// </summary>
		public string Path { get; }


		/// <summary>
		/// Device type for which this update is for
		/// </summary>
		public DeviceType Type { get; }

		/// <summary>
		/// Update version
		/// </summary>
		public Version Version { get; }

		public UpdateFileInfo(string filepath)
		{
			if (string.IsNullOrWhiteSpace(filepath))
				throw new ArgumentNullException("Filename is null or empty");

			Path = filepath;

			var match = FilenameRegex.Match(filepath);
			if (match.Success)
			{
				var modelCode = match.Groups[1].Value.ToLower();
				// A matching name whose code is missing from the tables gets a single empty model
				// name and DeviceType.Unknown.
				SupportedModels = GetDictionaryValueOrDefault(ModelsByModelCode, modelCode, new[] { "" });
				Type = GetDictionaryValueOrDefault(TypesByModelCode, modelCode, DeviceType.Unknown);

				// Example: EMI002_015 gives code emi, Type Emitter and Version 2.15, since the
				// first number becomes Major and int.Parse drops the leading zeros.
				var dot = int.Parse(match.Groups[3].Value);
				var minor = int.Parse(match.Groups[2].Value);
				Version = new Version(minor, dot);
			}
			else
			{
				SupportedModels = new string[] { };
				Type = DeviceType.Unknown;
				Version = new Version(0, 0);
			}
		}

		/// <summary>
		/// Equality compares Path with ordinal, case-sensitive string equality, matching
		/// GetHashCode.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == this)
				return true;

			var info = obj as UpdateFileInfo;
			return info != null && info.Path == Path;
		}

		public TValue GetDictionaryValueOrDefault<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
		{
			if (!dictionary.TryGetValue(key, out var value))
				return defaultValue;
			return (TValue)value;
		}

		public override int GetHashCode()
		{
			return Path.GetHashCode();
		}
	}
}
