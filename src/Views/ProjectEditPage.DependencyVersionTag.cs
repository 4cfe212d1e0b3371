/*
 * Builds a small tag control: a Border with a style class around a TextBlock that displays
 * whatever data context the tag receives.
 */
using Avalonia.Controls;
using Avalonia.Data;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    private static Control BuildDependencyVersionTag()
    {
        var text = new TextBlock
        {
            Classes =
            {
                "DependencyVersionTagText"
            }
        };
        // A Binding with no path binds to the DataContext object itself, so the text shows that
        // object's value.
        text.Bind(TextBlock.TextProperty, new Binding());

        return new Border
        {
            Classes =
            {
                "DependencyVersionTag"
            },
            Child = text
        };
    }
}
