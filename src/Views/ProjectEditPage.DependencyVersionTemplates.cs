/*
 * Builds Avalonia templates in code that show dependency versions as styled tags in a wrapping
 * panel.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage: UserControl
{
    private static readonly FuncTemplate<Panel?> DependencyVersionsPanelTemplate =
        new FuncTemplate<Panel?>(CreateDependencyVersionsPanel);

    /// <summary>
    /// Both lambda arguments are ignored, so each tag gets its item through the inherited data
    /// context.
    /// </summary>
    private static readonly FuncDataTemplate<object> DependencyVersionTagTemplate =
        new FuncDataTemplate<object>((_, _) => CreateDependencyVersionTag());

    private static Panel? CreateDependencyVersionsPanel()
    {
        return new WrapPanel();
    }

    private static Control CreateDependencyVersionTag()
    {
        var text = new TextBlock();
        text.Classes.Add("DependencyVersionTagText");
        // An empty Binding targets the data context itself, so the item itself supplies the text.
        text.Bind(TextBlock.TextProperty, new Binding());

        var border = new Border { Child = text };
        border.Classes.Add("DependencyVersionTag");
        return border;
    }
}
