/*
 * Describes one choice in a subscription tier picker, with colors chosen by tier level and enabled
 * state. Id is null for the "none" entry. Brushes are static and shared by all instances. Disabled
 * real tiers switch to grey brushes, while a disabled "none" entry keeps its level colors.
 */
using Avalonia;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CalveTro.Creator.ViewModels;

public sealed record SubscriptionTierSelectionOption(
    long? Id,
    string Title,
    int TierLevel,
    bool IsEnabled = true
    )
{
    private static IBrush BlueBrush { get; } = CreateBrush("#55B7FF", "#3478E5");

    private static IBrush PurpleBrush { get; } = CreateBrush("#C88CFF", "#8D55DD");

    private static IBrush OrangeBrush { get; } = CreateBrush("#FFC15A", "#F07836");



    private static IBrush BlueTitleBrush { get; } = CreateBrush("#7ACBFF", "#4A8DFF");

    private static IBrush PurpleTitleBrush { get; } = CreateBrush("#D9AAFF", "#A96AEE");

    private static IBrush OrangeTitleBrush { get; } = CreateBrush("#FFD07A", "#FF914B");

    private static IBrush DefaultTitleBrush { get; } = Brush.Parse("#DCDCDC");

    private static IBrush DisabledBadgeBrush { get; } = CreateBrush("#848484", "#626262");

    private static IBrush DisabledTitleBrush { get; } = Brush.Parse("#9A9A9A");

    /// <summary>
    /// A null Id marks the "none" entry.
    /// </summary>
    public bool IsNone => !Id.HasValue;

    /// <summary>
    /// For example, TierLevel 2 gives "Lv2".
    /// </summary>
    public string LevelText => $"Lv{TierLevel}";

    /// <summary>
    /// Badge background brush.
    /// Disabled real tiers use a neutral disabled style.
    /// </summary>
    public IBrush BadgeBrush
    {
        get
        {
            if (!IsEnabled && !IsNone)
                return DisabledBadgeBrush;

            // Levels other than 1–3 give null here.
            return GetBadgeBrush(TierLevel);
        }
    }

    /// <summary>
    /// Title color.
    /// Disabled real tiers use a neutral title color.
    /// All other entries use their tier colors.
    /// </summary>
    public IBrush TitleBrush
    {
        get
        {
            if (!IsEnabled && !IsNone)
                return DisabledTitleBrush;

            // Levels 1, 2 and 3 map to blue, purple and orange; any other level gets the flat
            // light-grey brush.
            return TierLevel switch
            {
                1 => BlueTitleBrush,
                2 => PurpleTitleBrush,
                3 => OrangeTitleBrush,
                _ => DefaultTitleBrush
            };
        }
    }

    public static IBrush? GetBadgeBrush(int tierLevel)
        => tierLevel switch
        {
            1 => BlueBrush,
            2 => PurpleBrush,
            3 => OrangeBrush,
            _ => null
        };

    /// <summary>
    /// Builds a diagonal gradient from the top-left corner (offset 0) to the bottom-right corner
    /// (offset 1), using relative units so it scales with the element.
    /// </summary>
    private static IBrush CreateBrush(string startColor, string endColor)
    {
        var brush = new LinearGradientBrush
        {
            StartPoint = new RelativePoint(0, 0, RelativeUnit.Relative),
            EndPoint = new RelativePoint(1, 1, RelativeUnit.Relative),
        };

        brush.GradientStops.Add(new GradientStop(Color.Parse(startColor), 0));
        brush.GradientStops.Add(new GradientStop(Color.Parse(endColor), 1));

        return brush;
    }
}
