/*
 * Turns resource keys and enum values into localized text for the current UI culture, reading one
 * fixed resource base name from one assembly. Enum values map to lowercase keys built from the
 * enum's full type name, with dots replaced by underscores, followed by the value name.
 * GetBindableFromEnum and GetStringEnum build that same key, so one resource entry serves both.
 */
namespace AoComponents.Localization
{
  using AoComponents.Helpers;
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Resources;
  using System.Threading;

  /// <summary>
  /// Looks up texts in the "DortaLix.Resources" resources of the given assembly for the current UI
  /// culture.
  /// </summary>
  public class StringResourceManager
  {
    private ResourceManager _resourceManager;

    /// <summary>
    /// In design mode the calling assembly supplies the resources; otherwise the entry assembly
    /// does.
    /// </summary>
    public StringResourceManager() : this(IsDesignMode ? Assembly.GetCallingAssembly() : Assembly.GetEntryAssembly())
    {
    }

    public StringResourceManager(Assembly asm)
    {
      this._resourceManager = new ResourceManager("DortaLix.Resources", asm);
    }

    public BindableValueList<T> GetBindableFromEnum<T>() where T : struct, IConvertible
    {
      if (!typeof(T).IsEnum)
      {
        throw new ArgumentException("T must be an enumerated type");
      }
      BindableValueList<T> list = new BindableValueList<T>();
      Type enumType = typeof(T);
      // For an enum A.B.Color, fmt is "A_B_Color_{0}", so the value Red looks up "a_b_color_red";
      // a nested enum keeps the '+' of its full name.
      string fmt = enumType.FullName.Replace(".", "_") + "_{0}";
      foreach (object o in Enum.GetValues(enumType))
      {
        string value2 = string.Format(fmt, Enum.GetName(enumType, o)).ToLowerInvariant();
        // A value without a resource entry is added with a null description.
        string description = this.GetString(value2);
        list.Add(description, (T)o);
      }
      return list;
    }

    private static string GetEnumStringNormalized<T>() where T : struct, IConvertible
    {
      return typeof(T).FullName.Replace(".", "_").ToLowerInvariant();
    }

    private static string GetEnumStringNormalized<T>(T value) where T : struct, IConvertible
    {
      Type enumType = typeof(T);
      string typeString = enumType.FullName.Replace(".", "_").ToLowerInvariant();
      string valueString = Enum.GetName(enumType, value).ToLowerInvariant();
      return string.Format("{0}_{1}", typeString, valueString);
    }

    public string GetString(string name)
    {
      try
      {
        // The key is lowercased before lookup, so resource entries need lowercase names to match.
        // A missing entry yields null, while a missing resource set returns the name exactly as
        // given.
        return this._resourceManager.GetString(name.ToLowerInvariant(), Thread.CurrentThread.CurrentUICulture);
      }
      catch (MissingManifestResourceException)
      {
        return name;
      }
    }

    public string GetString(string name, params object[] args)
    {
      try
      {
        // A missing entry falls back to the key itself, and "%s" becomes the first placeholder, so
        // "Found %s items" with 3 gives "Found 3 items".
        string str = (this.GetString(name) ?? name).Replace("%s", "{0}");
        return string.Format(str, args);
      }
      catch (FormatException)
      {
        // A text with "{1}" but only one argument makes Format throw, and the raw key is returned
        // instead of the text.
        return name;
      }
    }

    public string GetStringEnum<T>(T value) where T : struct, IConvertible
    {
      return this.GetString(GetEnumStringNormalized<T>(value));
    }

    private static bool IsDesignMode 
        => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
  }
}
