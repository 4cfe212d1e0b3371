/*
 * View model for one subscription tier card. The constructor copies a SubscriptionTier into
 * editable text and flag fields, and the generated observable properties raise change
 * notifications for the derived validation, edit-permission and brush properties. ToSaveItem,
 * ToSubscriptionTier and HasSameEditableState turn the edited state back into models or compare it
 * with a source tier. Prices are kept as strings and parsed with the invariant culture on every
 * read, so bad text yields null rather than an exception. Once the tier has active subscribers,
 * OnIsSeasonChanged puts the season flag back to the value loaded at construction.
 */
using Avalonia;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace CalveTro.Creator.ViewModels;

public partial class SubscriptionTierCardViewModel : ViewModelBase
{
    public long Id { get; }

    public string AuthorId { get; }

    public int TierLevel { get; }

    public int ActiveSubscriberCount { get; }

    /// <summary>
    /// Season flag as loaded in the constructor; OnIsSeasonChanged restores it when the tier has
    /// subscribers.
    /// </summary>
    private readonly bool _originalIsSeason;

    /// <summary>
    /// Re-entrancy guard: assigning IsSeason inside OnIsSeasonChanged runs that handler again, and
    /// this flag makes the nested call return at once.
    /// </summary>
    private bool _isCorrectingSeasonMode;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(StatusText))]
    [NotifyPropertyChangedFor(nameof(TierStatusBackground))]
    [NotifyPropertyChangedFor(nameof(TierStatusBorderBrush))]
    private bool _isEnabled;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsTitleValid))]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private string _title;

    [ObservableProperty]
    private string _benefitContent;

    [ObservableProperty]
    private string _welcomeMsg;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanEditMonthlyPrice))]
    [NotifyPropertyChangedFor(nameof(IsMonthlyPriceValid))]
    [NotifyPropertyChangedFor(nameof(MonthlyPrice))]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private string _monthlyPriceText;

    /// <summary>
    /// Every property that reads IsSeason is listed here, so the price editors, their validity and
    /// the plan brush all refresh together when the mode flips.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanEditSeasonMode))]
    [NotifyPropertyChangedFor(nameof(CanEditMonthlyPrice))]
    [NotifyPropertyChangedFor(nameof(CanEditSeasonPrices))]
    [NotifyPropertyChangedFor(nameof(SeasonPlanBackground))]
    [NotifyPropertyChangedFor(nameof(SeasonPlanBorderBrush))]
    [NotifyPropertyChangedFor(nameof(IsMonthlyPriceValid))]
    [NotifyPropertyChangedFor(nameof(IsSeasonTotalPriceValid))]
    [NotifyPropertyChangedFor(nameof(IsSeasonMinPriceValid))]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private bool _isSeason;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSeasonTotalPriceValid))]
    [NotifyPropertyChangedFor(nameof(SeasonTotalPrice))]
    [NotifyPropertyChangedFor(nameof(IsSeasonMinPriceValid))]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private string _seasonTotalPriceText;

    /// <summary>
    /// Not validated and not compared; it is read only by ToSubscriptionTier, which passes it
    /// through unchanged.
    /// </summary>
    [ObservableProperty]
    private int? _seasonTotalDays;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSeasonMinPriceValid))]
    [NotifyPropertyChangedFor(nameof(SeasonMinPrice))]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private string _seasonMinPriceText;

    public string StatusText
    {
        get
        {
            // Looked up on every read, and nothing here observes the language, so
            // RefreshLocalizedText must raise the change when the culture switches.
            return LocalizationService.Instance.GetString(IsEnabled
                ? "Subscription.Status.Open"
                : "Subscription.Status.Closed");
        }
    }

    public string TierBadgeText
    {
        get
        {
            // TierLevel is passed as the only format argument to the localized pattern.
            return string.Format(
                LocalizationService.Instance.GetString("Subscription.TierBadge"),
                TierLevel);
        }
    }

    /// <summary>
    /// Any active subscriber locks the season mode and both kinds of price.
    /// </summary>
    public bool HasSubscribers => ActiveSubscriberCount > 0;

    public bool CanEditSeasonMode => !HasSubscribers;

    /// <summary>
    /// Editable only in monthly mode with no subscribers: IsSeason false with 0 subscribers gives
    /// true, and with 3 subscribers gives false.
    /// </summary>
    public bool CanEditMonthlyPrice => !IsSeason && !HasSubscribers;

    public bool CanEditSeasonPrices => IsSeason && !HasSubscribers;

    public int? MonthlyPrice
    {
        get
        {
            // NumberStyles.Integer allows surrounding whitespace and a sign, so "-5" parses to -5
            // and is then rejected by the validity checks; "", "12.5" or a value beyond int range
            // gives null.
            return int.TryParse(
                MonthlyPriceText,
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out var value)
                ? value
                : null;
        }
    }

    public int? SeasonTotalPrice
    {
        get
        {
            return int.TryParse(
                SeasonTotalPriceText,
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out var value)
                ? value
                : null;
        }
    }

    public int? SeasonMinPrice
    {
        get
        {
            return int.TryParse(
                SeasonMinPriceText,
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out var value)
                ? value
                : null;
        }
    }

    /// <summary>
    /// In season mode the monthly price is ignored; otherwise it must parse to a positive number,
    /// so "0" or "" is invalid.
    /// </summary>
    public bool IsMonthlyPriceValid => IsSeason || MonthlyPrice is > 0;

    public bool IsTitleValid => !string.IsNullOrWhiteSpace(Title);

    public bool IsSeasonTotalPriceValid => !IsSeason || SeasonTotalPrice is > 0;

    /// <summary>
    /// The minimum must be positive and strictly below the total: total 300 with min 100 is valid,
    /// min 300 is invalid, and an unparseable total makes this invalid too.
    /// </summary>
    public bool IsSeasonMinPriceValid =>
        !IsSeason ||
        (SeasonMinPrice is > 0 &&
        SeasonTotalPrice is > 0 &&
        SeasonMinPrice < SeasonTotalPrice);

    /// <summary>
    /// Each input property notifies IsValid directly, so bindings to this aggregate stay current.
    /// </summary>
    public bool IsValid =>
        IsTitleValid &&
        IsMonthlyPriceValid &&
        IsSeasonTotalPriceValid &&
        IsSeasonMinPriceValid;

    public IBrush CardBackground
    {
        get
        {
            // Levels 1 to 3 get their own palette; any other level, including 0 or negatives,
            // falls back to the default.
            return TierLevel switch
            {
                1 => BlueCardBackground,
                2 => PurpleCardBackground,
                3 => OrangeCardBackground,
                _ => DefaultCardBackground
            };
        }
    }

    public IBrush CardBorderBrush
    {
        get
        {
            return TierLevel switch
            {
                1 => BlueCardBorderBrush,
                2 => PurpleCardBorderBrush,
                3 => OrangeCardBorderBrush,
                _ => DefaultCardBorderBrush
            };
        }
    }

    public IBrush TierBadgeBrush
    {
        get
        {
            return TierLevel switch
            {
                1 => BlueTierBadgeBrush,
                2 => PurpleTierBadgeBrush,
                3 => OrangeTierBadgeBrush,
                _ => DefaultTierBadgeBrush
            };
        }
    }

    public IBrush TierBadgeTextBrush
    {
        get
        {
            return TierLevel switch
            {
                1 => BlueTierBadgeTextBrush,
                2 => PurpleTierBadgeTextBrush,
                3 => OrangeTierBadgeTextBrush,
                _ => DefaultTierBadgeTextBrush
            };
        }
    }

    /// <summary>
    /// The selected season button reuses the tier's border color as its fill.
    /// </summary>
    public IBrush SeasonPlanBackground =>
        IsSeason
            ? CardBorderBrush
            : InactiveButtonBackground;

    public IBrush SeasonPlanBorderBrush => InactiveButtonBorderBrush;

    public IBrush TierStatusBackground =>
        IsEnabled
            ? TierStatusActiveBackground
            : InactiveButtonBackground;

    public IBrush TierStatusBorderBrush =>
        IsEnabled
            ? TierStatusActiveBorderBrush
            : InactiveButtonBorderBrush;

    /// <summary>
    /// Static, so each brush is parsed once and shared by every card instance.
    /// </summary>
    private static IBrush BlueCardBackground { get; } =
        CreateCardBrush("#243C58", "#25313D");

    private static IBrush PurpleCardBackground { get; } =
        CreateCardBrush("#392C4A", "#302B3A");

    private static IBrush OrangeCardBackground { get; } =
        CreateCardBrush("#493326", "#392F28");

    private static IBrush DefaultCardBackground { get; } =
        CreateCardBrush("#393939", "#303030");

    private static IBrush BlueCardBorderBrush { get; } =
        Brush.Parse("#477696");

    private static IBrush PurpleCardBorderBrush { get; } =
        Brush.Parse("#795E90");

    private static IBrush OrangeCardBorderBrush { get; } =
        Brush.Parse("#906348");

    private static IBrush DefaultCardBorderBrush { get; } =
        Brush.Parse("#5B5B5B");

    private static IBrush BlueTierBadgeBrush { get; } =
        Brush.Parse("#4D63A7F2");

    private static IBrush PurpleTierBadgeBrush { get; } =
        Brush.Parse("#4DAD72E8");

    private static IBrush OrangeTierBadgeBrush { get; } =
        Brush.Parse("#4DF0A054");

    private static IBrush DefaultTierBadgeBrush { get; } =
        Brush.Parse("#4D9A9A9A");

    private static IBrush BlueTierBadgeTextBrush { get; } =
        Brush.Parse("#8CCBFF");

    private static IBrush PurpleTierBadgeTextBrush { get; } =
        Brush.Parse("#D8B3FF");

    private static IBrush OrangeTierBadgeTextBrush { get; } =
        Brush.Parse("#FFD08A");

    private static IBrush DefaultTierBadgeTextBrush { get; } =
        Brush.Parse("#EFEFEF");

    private static IBrush BlueTierStatusActiveBackground { get; } =
        Brush.Parse("#5C92C1");

    private static IBrush PurpleTierStatusActiveBackground { get; } =
        Brush.Parse("#9A78BA");

    private static IBrush OrangeTierStatusActiveBackground { get; } =
        Brush.Parse("#B98260");

    private static IBrush DefaultTierStatusActiveBackground { get; } =
        Brush.Parse("#787878");

    private static IBrush BlueTierStatusActiveBorderBrush { get; } =
        Brush.Parse("#9CD3FF");

    private static IBrush PurpleTierStatusActiveBorderBrush { get; } =
        Brush.Parse("#D9BCFF");

    private static IBrush OrangeTierStatusActiveBorderBrush { get; } =
        Brush.Parse("#FFD0A8");

    private static IBrush DefaultTierStatusActiveBorderBrush { get; } =
        Brush.Parse("#C5C5C5");

    private static IBrush InactiveButtonBackground { get; } =
        Brush.Parse("#252525");

    private static IBrush InactiveButtonBorderBrush { get; } =
        Brush.Parse("#505050");

    /// <summary>
    /// Per-tier status colors, shown only while IsEnabled is true.
    /// </summary>
    private IBrush TierStatusActiveBackground
    {
        get
        {
            return TierLevel switch
            {
                1 => BlueTierStatusActiveBackground,
                2 => PurpleTierStatusActiveBackground,
                3 => OrangeTierStatusActiveBackground,
                _ => DefaultTierStatusActiveBackground
            };
        }
    }

    private IBrush TierStatusActiveBorderBrush
    {
        get
        {
            return TierLevel switch
            {
                1 => BlueTierStatusActiveBorderBrush,
                2 => PurpleTierStatusActiveBorderBrush,
                3 => OrangeTierStatusActiveBorderBrush,
                _ => DefaultTierStatusActiveBorderBrush
            };
        }
    }

    /// <summary>
    /// Writes backing fields directly, so no change notifications fire and OnIsSeasonChanged does
    /// not run during construction. Null season prices become empty text, which later parses back
    /// to null.
    /// </summary>
    public SubscriptionTierCardViewModel(SubscriptionTier tier)
    {
        Id = tier.Id;
        AuthorId = tier.AuthorId;
        TierLevel = tier.TierLevel;
        _isEnabled = tier.IsEnabled;
        _title = tier.Title;
        _benefitContent = tier.BenefitContent;
        _welcomeMsg = tier.WelcomeMsg;
        _monthlyPriceText = tier.MonthlyPrice.ToString(CultureInfo.InvariantCulture);
        _isSeason = tier.IsSeason;
        _seasonTotalPriceText = FormatNullableInt(tier.SeasonTotalPrice);
        _seasonTotalDays = tier.SeasonTotalDays;
        _seasonMinPriceText = FormatNullableInt(tier.SeasonMinPrice);
        ActiveSubscriberCount = tier.ActiveSubscriberCount;
        _originalIsSeason = tier.IsSeason;
    }

    /// <summary>
    /// Call after a language change; it re-raises only the two localized strings.
    /// </summary>
    public void RefreshLocalizedText()
    {
        OnPropertyChanged(nameof(StatusText));
        OnPropertyChanged(nameof(TierBadgeText));
    }

    /// <summary>
    /// Booleans go out as 1 or 0, and only the prices of the active mode are sent, with the other
    /// mode's prices null. For example, IsSeason true sends null as the monthly price plus the
    /// parsed season minimum and total.
    /// </summary>
    public SubscriptionTierSaveItem ToSaveItem()
    {
        return new SubscriptionTierSaveItem(
            BenefitContent,
            IsEnabled ? 1 : 0,
            IsSeason ? 1 : 0,
            IsSeason ? null : MonthlyPrice,
            null,
            IsSeason ? SeasonMinPrice : null,
            IsSeason ? SeasonTotalPrice : null,
            TierLevel,
            Title,
            WelcomeMsg);
    }

    /// <summary>
    /// Compares Id and the editable fields only; SeasonTotalDays is not checked.
    /// </summary>
    public bool HasSameEditableState(SubscriptionTier original)
    {
        if (Id != original.Id ||
            IsEnabled != original.IsEnabled ||
            IsSeason != original.IsSeason ||
            Title != original.Title ||
            BenefitContent != original.BenefitContent ||
            WelcomeMsg != original.WelcomeMsg)
        {
            return false;
        }

        // Prices are compared only for the current mode, so leftover text in the inactive mode's
        // fields does not count as a change.
        if (!IsSeason)
        {
            return MonthlyPrice == original.MonthlyPrice;
        }

        return SeasonMinPrice == original.SeasonMinPrice &&
               SeasonTotalPrice == original.SeasonTotalPrice;
    }

    /// <summary>
    /// An unparseable monthly price becomes 0 here, while the season prices stay null when
    /// unparseable.
    /// </summary>
    public SubscriptionTier ToSubscriptionTier()
    {
        return new SubscriptionTier(
            Id,
            AuthorId,
            TierLevel,
            MonthlyPrice ?? 0,
            Title,
            BenefitContent,
            IsEnabled,
            IsSeason,
            SeasonTotalPrice,
            SeasonTotalDays,
            null,
            null,
            SeasonMinPrice,
            WelcomeMsg,
            ActiveSubscriberCount);
    }

    /// <summary>
    /// Diagonal gradient from the top-left to the bottom-right corner of the target.
    /// </summary>
    private static IBrush CreateCardBrush(string startColor, string endColor)
    {
        return new LinearGradientBrush
        {
            StartPoint = new RelativePoint(0, 0, RelativeUnit.Relative),
            EndPoint = new RelativePoint(1, 1, RelativeUnit.Relative),
            GradientStops = new GradientStops
            {
                new GradientStop(Color.Parse(startColor), 0),
                new GradientStop(Color.Parse(endColor), 1)
            }
        };
    }

    private static string FormatNullableInt(int? value)
    {
        // Null becomes an empty string, keeping the text boxes blank rather than showing a number.
        return value?.ToString(CultureInfo.InvariantCulture) ?? "";
    }

    /// <summary>
    /// Runs after the new value is stored and notified. With subscribers, it assigns the original
    /// back: if the tier loaded as monthly with 2 subscribers and the UI sets true, this sets it to
    /// false, raising a second round of notifications.
    /// </summary>
    partial void OnIsSeasonChanged(bool value)
    {
        if (_isCorrectingSeasonMode)
        {
            return;
        }

        if (!HasSubscribers)
        {
            return;
        }

        // The guard is set around the assignment so the nested OnIsSeasonChanged call exits
        // instead of correcting again.
        _isCorrectingSeasonMode = true;
        IsSeason = _originalIsSeason;
        _isCorrectingSeasonMode = false;
    }
}
