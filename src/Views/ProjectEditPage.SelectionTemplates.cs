using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using CalveTro.Creator.Models;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    private partial class XamlClosure_6
    {
        /// <summary>
        /// The getter casts its source to TModel, so each binding here only works with that item
        /// type as the DataContext. The setter is null, so these bindings only read from the item.
        /// </summary>
        private static CompiledBinding ModelBinding<TModel, T>(string name, Func<TModel, T> getter, bool negate = false)
        {
            var builder = new CompiledBindingPathBuilder();
            // Not is added before the property step, matching the "!Property" path form, so the
            // property value is negated on its way to the target.
            if (negate)
            {
                builder = builder.Not();
            }

            builder = builder.Property(
                new ClrPropertyInfo(name, o => getter((TModel)o), null, typeof(T)),
                PropertyInfoAccessorFactory.CreateInpcPropertyAccessor);
            return new CompiledBinding(builder.Build());
        }

        /// <summary>
        /// Each call builds a new tree because an Avalonia control can have only one parent, so
        /// instances cannot be shared between uses.
        /// </summary>
        public static object Build_4(IServiceProvider e)
        {
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8.0
            };

            var statusBadge = new Border
            {
                CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0),
                Height = 20.0,
                MinWidth = 34.0,
                Padding = new Thickness(4.0, 0.0, 4.0, 0.0)
            };
            panel.Children.Add(statusBadge);
            statusBadge.Bind(Border.BackgroundProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.BadgeBrush), (SubscriptionTierSelectionOption m) => m.BadgeBrush));
            // The badge shows only while IsNone is false.
            statusBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.IsNone), (SubscriptionTierSelectionOption m) => m.IsNone, negate: true));

            var statusText = new TextBlock();
            statusBadge.Child = statusText;
            statusText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.LevelText), (SubscriptionTierSelectionOption m) => m.LevelText));
            // The 0xFF in the top byte makes the colour fully opaque (ARGB).
            statusText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF1F1F23));
            statusText.FontSize = 11.0;
            statusText.FontWeight = FontWeight.Bold;
            statusText.HorizontalAlignment = HorizontalAlignment.Center;
            statusText.VerticalAlignment = VerticalAlignment.Center;

            var lastUpdateText = new TextBlock();
            panel.Children.Add(lastUpdateText);
            lastUpdateText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.Title), (SubscriptionTierSelectionOption m) => m.Title));
            lastUpdateText.Bind(TextBlock.ForegroundProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.TitleBrush), (SubscriptionTierSelectionOption m) => m.TitleBrush));
            lastUpdateText.VerticalAlignment = VerticalAlignment.Center;
            lastUpdateText.TextTrimming = TextTrimming.CharacterEllipsis;

            return panel;
        }

        public static object Build_5(IServiceProvider e)
        {
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto")
            };

            var headerText = new TextBlock();
            // With no column set, the header stays in column 0.
            grid.Children.Add(headerText);
            headerText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Name), (LicenseOption m) => m.Name));
            headerText.VerticalAlignment = VerticalAlignment.Center;

            var unsavedBadge = new Border();
            grid.Children.Add(unsavedBadge);
            Grid.SetColumn(unsavedBadge, 1);
            unsavedBadge.Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF3A3A3A));
            unsavedBadge.CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0);
            unsavedBadge.Padding = new Thickness(6.0, 2.0, 6.0, 2.0);
            // The left margin of 10 keeps the badge apart from the header text.
            unsavedBadge.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
            unsavedBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(LicenseOption.ShowsId), (LicenseOption m) => m.ShowsId));

            var unsavedText = new TextBlock();
            unsavedBadge.Child = unsavedText;
            unsavedText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Id), (LicenseOption m) => m.Id));
            unsavedText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFA8A8A8));
            unsavedText.FontSize = 11.0;

            return grid;
        }

        /// <summary>
        /// This builds the same header row as Build_5, as its own separate instance.
        /// </summary>
        public static object Build_6(IServiceProvider e)
        {
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto")
            };

            var headerText = new TextBlock();
            grid.Children.Add(headerText);
            headerText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Name), (LicenseOption m) => m.Name));
            headerText.VerticalAlignment = VerticalAlignment.Center;

            var unsavedBadge = new Border();
            grid.Children.Add(unsavedBadge);
            Grid.SetColumn(unsavedBadge, 1);
            unsavedBadge.Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF3A3A3A));
            unsavedBadge.CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0);
            unsavedBadge.Padding = new Thickness(6.0, 2.0, 6.0, 2.0);
            unsavedBadge.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
            unsavedBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(LicenseOption.ShowsId), (LicenseOption m) => m.ShowsId));

            var unsavedText = new TextBlock();
            unsavedBadge.Child = unsavedText;
            unsavedText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Id), (LicenseOption m) => m.Id));
            unsavedText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFA8A8A8));
            unsavedText.FontSize = 11.0;

            return grid;
        }

        public static object Build_7(IServiceProvider e)
        {
            return new WrapPanel();
        }
    }
}
