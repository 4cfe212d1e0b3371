using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CalveTro.Shared.Models;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// ViewModel wrapping a <see cref="CategoryOption"/> with a loaded icon bitmap and a
/// <see cref="IsSelectable"/> flag. <see cref="IsSubcategory"/> is true when the option
/// has a <see cref="ParentId"/>.
/// </summary>
public partial class CategoryViewModel : ObservableObject
{
    public int Id { get; }
    public int? ParentId { get; }
    public string Name { get; }
    public Bitmap? Icon { get; }
    /// <summary>
    /// ParentId is fixed at construction, so this needs no change notification.
    /// </summary>
    public bool IsSubcategory => ParentId.HasValue;

    /// <summary>
    /// Generates observable IsSelectable; it starts true, so each category is selectable until
    /// cleared.
    /// </summary>
    [ObservableProperty]
    private bool _isSelectable = true;

    public CategoryViewModel(CategoryOption option, Bitmap? icon)
    {
        Id = option.Id;
        ParentId = option.ParentId;
        Name = option.Name;
        Icon = icon;
    }
}
