/*
 * Maps the app to one of a fixed set of supported languages and loads the matching string
 * resources. At startup, ResolveStartupCulture picks a culture from the saved setting, then the OS
 * UI culture, then English. ApplyCulture sets the thread cultures, swaps the language dictionary
 * inside the application resources and then raises CultureChanged. GetString reads strings back
 * through the application's resource lookup. Loaded dictionaries are cached by culture name, so
 * switching back to a language reuses its dictionary.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.Styling;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.Services;

/// <summary>
/// Pairs a culture code with the name shown in a language picker; Culture is resolved once, when
/// the record is built.
/// </summary>
public sealed record LanguageOption(string Code, string DisplayName)
{
    public CultureInfo Culture { get; } = CultureInfo.GetCultureInfo(Code);
}

public sealed class LocalizationService
{
    /// <summary>
    /// Shared instance; the public constructor still allows separate instances, each with its own
    /// cache and event.
    /// </summary>
    public static LocalizationService Instance { get; } = new();

    public event EventHandler? CultureChanged;

    public LanguageOption[] SupportedLanguages { get; } =
    [
        new("en-US", "English"),
        new("zh-CN", "简体中文")
    ];

    public CultureInfo CurrentCulture { get; private set; } = CultureInfo.GetCultureInfo("en-US");

    /// <summary>
    /// Falls back to the first entry (English) when the current culture name is not in the list.
    /// </summary>
    public LanguageOption CurrentLanguage => FindLanguage(CurrentCulture.Name) ?? SupportedLanguages[0];

    public LocalizationService()
    {
    }

    /// <summary>
    /// Resolution order is saved setting, full OS UI culture name, then the OS two-letter language;
    /// for example an OS culture of zh-TW fails the full-name check but "zh" matches zh-CN.
    /// </summary>
    public CultureInfo ResolveStartupCulture()
    {
        var setting = LanguageSettingsStore.Load();

        if (!string.IsNullOrWhiteSpace(setting?.LanguageCode) &&
            TryGetSupportedCulture(setting.LanguageCode, out var configuredCulture))
        {
            return configuredCulture;
        }

        if (TryGetSupportedCulture(CultureInfo.CurrentUICulture.Name, out var culture))
        {
            return culture;
        }

        if (TryGetSupportedCulture(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out culture))
        {
            return culture;
        }

        return CultureInfo.GetCultureInfo(FallbackLanguageCode);
    }

    public void ApplyCulture(CultureInfo culture)
    {
        var targetCulture = TryGetSupportedCulture(culture.Name, out var supportedCulture)
            ? supportedCulture
            : CultureInfo.GetCultureInfo(FallbackLanguageCode);

        // Both thread cultures are set, so formatting and resource lookups agree; the event is
        // raised last, after the new dictionary is merged, so handlers read strings that are
        // already translated.
        CultureInfo.CurrentCulture = targetCulture;
        CultureInfo.CurrentUICulture = targetCulture;
        CurrentCulture = targetCulture;

        ApplyResourceDictionary(targetCulture);
        CultureChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Unknown or blank codes become en-US before delegating.
    /// </summary>
    public void ApplyCulture(string languageCode)
    {
        var culture = TryGetSupportedCulture(languageCode, out var supportedCulture)
            ? supportedCulture
            : CultureInfo.GetCultureInfo(FallbackLanguageCode);

        ApplyCulture(culture);
    }

    public string GetString(string key)
    {
        // Returns the key itself when there is no application, the key is missing, or the resource
        // is not a string, so a missing translation shows its key instead of failing.
        if (Application.Current?.TryGetResource(key, null, out var value) == true)
            return value as string ?? key;

        return key;
    }

    public LanguageOption? FindLanguage(string languageCode)
    {
        foreach (var language in SupportedLanguages)
        {
            if (string.Equals(language.Code, languageCode, StringComparison.OrdinalIgnoreCase))
                return language;
        }

        return null;
    }

    /// <summary>
    /// The out value is preset to en-US, so callers get a usable culture even when this returns
    /// false; a code matches either the full name or the two-letter language, case-insensitively.
    /// </summary>
    private bool TryGetSupportedCulture(string languageCode, out CultureInfo culture)
    {
        culture = CultureInfo.GetCultureInfo(FallbackLanguageCode);

        if (string.IsNullOrWhiteSpace(languageCode))
            return false;

        foreach (var language in SupportedLanguages)
        {
            if (string.Equals(language.Code, languageCode, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(language.Culture.TwoLetterISOLanguageName, languageCode, StringComparison.OrdinalIgnoreCase))
            {
                culture = language.Culture;
                return true;
            }
        }

        return false;
    }

    private void ApplyResourceDictionary(CultureInfo culture)
    {
        if (Application.Current is null)
            return;

        IResourceDictionary appResources = Application.Current.Resources;
        // The single container is merged into the application resources only once; later calls
        // replace only its contents, so repeated switches do not keep adding dictionaries.
        if (!appResources.MergedDictionaries.Contains(_languageResources))
            appResources.MergedDictionaries.Add(_languageResources);

        _languageResources.MergedDictionaries.Clear();
        _languageResources.MergedDictionaries.Add(LoadDictionary(culture.Name));
    }

    private IResourceDictionary LoadDictionary(string languageCode)
    {
        if (_loadedDictionaries.TryGetValue(languageCode, out var cachedDictionary))
            return cachedDictionary;

        // Codes with no locale file use the en-US source; the comparison below then sends them to
        // the English dictionary, cached under their own code.
        if (!_localeSources.TryGetValue(languageCode, out var uri))
            uri = _localeSources[FallbackLanguageCode];

        // en-US ships as its compiled dictionary (CompiledAvaloniaXaml.EnUsLocale), not as a XAML file.
        if (uri == _localeSources[FallbackLanguageCode])
        {
            var english = new ResourceDictionary();
            CompiledAvaloniaXaml.EnUsLocale.Populate(null!, english);
            _loadedDictionaries[languageCode] = english;
            return english;
        }

        // The base URI resolves the avares source against the app assembly; Loaded yields the
        // parsed dictionary.
        var resourceInclude = new ResourceInclude(new Uri("avares://CalveTro.Creator/"))
        {
            Source = new Uri(uri)
        };

        var dictionary = resourceInclude.Loaded;

        _loadedDictionaries[languageCode] = dictionary;
        return dictionary;
    }

    private readonly Dictionary<string, IResourceDictionary> _loadedDictionaries =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<string, string> _localeSources = new(StringComparer.OrdinalIgnoreCase)
    {
        [LocalizationService.FallbackLanguageCode] = "avares://CalveTro.Creator/Locales/en-us.axaml",
        ["zh-CN"] = "avares://CalveTro.Creator/Locales/zh-cn.axaml"
    };

    private readonly ResourceDictionary _languageResources = new();

    private const string FallbackLanguageCode = "en-US";
}
