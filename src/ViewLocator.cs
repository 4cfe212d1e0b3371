/*
 * Maps each ViewModelBase to a view by name. Build replaces "ViewModel" with "View" in the full
 * type name and creates that type by reflection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator;

[RequiresUnreferencedCode("Default implementation of ViewLocator involves reflection which may be trimmed away.", Url = "https://docs.avaloniaui.net/docs/concepts/view-locator")]
public class ViewLocator : IDataTemplate
{
    public Control? Build(object? param)
    {
        if (param is null)
            return null;

        // Every "ViewModel" is replaced, namespace included:
        // CalveTro.Creator.ViewModels.HomeViewModel becomes CalveTro.Creator.Views.HomeView.
        var name = param.GetType().FullName!.Replace("ViewModel", "View", StringComparison.Ordinal);
        // A name without an assembly is looked up in the calling assembly and the core library;
        // when no match is found, a placeholder TextBlock is returned.
        var type = Type.GetType(name);

        if (type != null)
        {
            return (Control)Activator.CreateInstance(type)!;
        }
        return new TextBlock { Text = "Not Found: " + name };
    }

    public bool Match(object? data)
    {
        return data is ViewModelBase;
    }
}
