/*
 * Sizes the subscription tier cards to their scroll viewport and handles the cards' toggle buttons
 * and price input. The host width is clamped between fixed bounds on every layout update. Card
 * height is applied only after the first Loaded pass, as a share of the viewport height, clamped.
 * Price text boxes drop typed text that holds anything but the digits 0 to 9.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Controls;
using CompiledAvaloniaXaml;
using System;
using System.Linq;

namespace CalveTro.Creator.Views;

public partial class SubscriptionPage : UserControl
{
    private const double MinTierCardsWidth = 834;
    private const double MaxTierCardsWidth = 1134;
    public const double MinTierCardsHeight = 550;
    private const double MaxTierCardsHeight = 780;
    private const double TierCardsViewportHeightRatio = 0.9;
    private bool _isInitialLayoutComplete;

    static SubscriptionPage()
    {
        // Registered once for the TextBox type, so it sees text input for every TextBox; the
        // handler's class check narrows it to price inputs. Tunnelling lets it mark input handled
        // before the box inserts it.
        TextInputEvent.AddClassHandler<TextBox>(OnTextBoxTextInput, RoutingStrategies.Tunnel);
    }

    public SubscriptionPage()
    {
        InitializeComponent();
        TierCardsItems.ItemsPanel = PlansItemsPanel;
        TierCardsItems.ItemTemplate = new FuncDataTemplate<SubscriptionTierCardViewModel>((_, _) =>
            (Control)TierCardTemplate.Build(new XamlIlContext.Context<SubscriptionPage>(null, null, null) { RootObject = this }));
        // Cards built after the first layout (a load, Save, Discard or Refresh) get their height too.
        TierCardsItems.ContainerPrepared += (_, _) => Dispatcher.UIThread.Post(UpdateTierCardsLayout, DispatcherPriority.Loaded);
        // Posting at Loaded priority runs the first sizing after layout, when the viewer's Bounds
        // hold real sizes.
        Loaded += (_, _) => Dispatcher.UIThread.Post(CompleteInitialLayout, DispatcherPriority.Loaded);
        TierCardsScrollViewer.SizeChanged += (_, _) => UpdateTierCardsLayout();
    }

    /// <summary>The context the tier card builds in; its root is the page that owns the card's click handlers.</summary>
    private static XamlIlContext.Context<SubscriptionPage> CreateContext(IServiceProvider e) =>
        new(e, null, null) { RootObject = (SubscriptionPage)((IRootObjectProvider)e.GetService(typeof(IRootObjectProvider))!).RootObject };

    private void CompleteInitialLayout()
    {
        UpdateTierCardsWidth();
        _isInitialLayoutComplete = true;
        UpdateTierCardsLayout();
    }

    private void UpdateTierCardsLayout()
    {
        UpdateTierCardsWidth();
        // Only the width is set until the first pass completes.
        if (!_isInitialLayoutComplete)
        {
            return;
        }

        // A 700-high viewport gives 630; a 1000-high one gives 900, clamped to 780.
        var cardHeight = Math.Clamp(
            TierCardsScrollViewer.Bounds.Height * TierCardsViewportHeightRatio,
            MinTierCardsHeight,
            MaxTierCardsHeight);
        foreach (var card in TierCardsScrollViewer.GetVisualDescendants().OfType<Border>())
        {
            // Only borders with the SubscriptionCard class are sized, and only when their height
            // differs.
            if (card.Classes.Contains("SubscriptionCard") && card.Height != cardHeight)
            {
                card.Height = cardHeight;
            }
        }
    }
    private void UpdateTierCardsWidth()
    {
        // With a width of 1000 and right padding of 16, the host gets 984; at 700 it gets 834.
        var viewportWidth = TierCardsScrollViewer.Bounds.Width - TierCardsScrollViewer.Padding.Right;
        TierCardsHost.Width = Math.Clamp(viewportWidth, MinTierCardsWidth, MaxTierCardsWidth);
    }

    private void OnTierEnabledButtonClicked(object? sender, RoutedEventArgs e)
    {
        if (sender is TintButton { DataContext: SubscriptionTierCardViewModel tier })
        {
            tier.IsEnabled = !tier.IsEnabled;
        }
    }

    private void OnSeasonPlanButtonClicked(object? sender, RoutedEventArgs e)
    {
        // When season mode can't be edited, the click changes nothing.
        if (sender is TintButton { DataContext: SubscriptionTierCardViewModel { CanEditSeasonMode: true } tier })
        {
            tier.IsSeason = !tier.IsSeason;
        }
    }

    private static void OnTextBoxTextInput(TextBox textBox, TextInputEventArgs e)
    {
        if (!textBox.Classes.Contains("SubscriptionPriceInput") ||
            string.IsNullOrEmpty(e.Text))
        {
            return;
        }

        // Input "42" passes; "4.5" or "-3" is rejected whole, since any non-digit character marks
        // it handled.
        e.Handled = e.Text.Any(character => character is < '0' or > '9');
    }
}
