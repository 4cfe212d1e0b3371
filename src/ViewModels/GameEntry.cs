/*
 * Holds a game's name and optional icon and cover bitmaps, fixed at construction, plus a
 * changeable selection flag.
 */
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;

namespace CalveTro.Creator.ViewModels;

public partial class GameEntry : ObservableObject
{
    public string Name { get; }
    public Bitmap? IconSource { get; }
    public Bitmap? CoverSource { get; }

    /// <summary>
    /// The toolkit generates an IsSelected property from this field that raises change
    /// notifications.
    /// </summary>
    [ObservableProperty]
    private bool _isSelected;

    public GameEntry(string name, Bitmap? iconSource, Bitmap? coverSource)
    {
        Name = name;
        IconSource = iconSource;
        CoverSource = coverSource;
    }
}
