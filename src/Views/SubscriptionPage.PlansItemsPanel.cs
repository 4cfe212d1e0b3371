/*
 * Supplies a shared items-panel template that lays out plan items in a three-column uniform grid
 * with 12-unit column gaps.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Interactivity;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class SubscriptionPage : UserControl
{
    /// <summary>
    /// The factory runs on each build, so every host gets its own grid; with Rows unset, seven
    /// items fill three rows.
    /// </summary>
    private static readonly ITemplate<Panel?> PlansItemsPanel = new FuncTemplate<Panel?>(() => new UniformGrid
    {
        Columns = 3,
        ColumnSpacing = 12
    });
}
