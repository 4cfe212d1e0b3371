/*
 * Wraps a stored repository entry for editing in a list. It reports selection, renames and
 * deletion back to the owner through the three callbacks passed to the constructor. The owner can
 * change selection through SetSelected without triggering the select callback. ToEntry copies the
 * current state back into a plain entry.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Shared.Models;

namespace CalveTro.Creator.ViewModels;

public partial class ReleaseRepositoryOptionViewModel : ObservableObject
{
    private readonly Action<ReleaseRepositoryOptionViewModel> _delete;
    private readonly Action<ReleaseRepositoryOptionViewModel> _nameChanged;
    private readonly Action<ReleaseRepositoryOptionViewModel> _select;
    private bool _isSelected;
    private string _name;

    public ReleaseRepositoryOptionViewModel(
        ReleaseRepositoryEntry entry,
        Action<ReleaseRepositoryOptionViewModel> select,
        Action<ReleaseRepositoryOptionViewModel> nameChanged,
        Action<ReleaseRepositoryOptionViewModel> delete)
    {
        Id = entry.Id;
        Path = entry.Path;
        _name = entry.Name;
        _select = select;
        _nameChanged = nameChanged;
        _delete = delete;
        DeleteCommand = new RelayCommand(() => _delete(this));
    }

    public string Id { get; }

    public string Path { get; }

    public IRelayCommand DeleteCommand { get; }

    public string Name
    {
        get => _name;
        set
        {
            // Blank input falls back to the folder name taken from Path, and any other input is
            // trimmed, so "  game " is stored as "game".
            var normalizedValue = string.IsNullOrWhiteSpace(value) ? GetDefaultName() : value.Trim();
            if (SetProperty(ref _name, normalizedValue))
            {
                _nameChanged(this);
            }
            else if (!string.Equals(value, normalizedValue, StringComparison.Ordinal))
            {
                // The stored value did not change but the raw input differed, for example typing
                // "game " over "game". Raising PropertyChanged makes a bound editor re-read the
                // trimmed text instead of keeping the trailing space.
                OnPropertyChanged(nameof(Name));
            }
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Only a change to true invokes the select callback, so deselecting an item or setting
            // the same value again stays silent.
            if (SetProperty(ref _isSelected, value) && value)
            {
                _select(this);
            }
        }
    }

    public ReleaseRepositoryEntry ToEntry()
    {
        return new ReleaseRepositoryEntry
        {
            Id = Id,
            Name = Name,
            Path = Path
        };
    }

    /// <summary>
    /// Updates selection and raises the IsSelected notification without calling the select
    /// callback, so the owner can clear other items without being re-entered.
    /// </summary>
    public void SetSelected(bool value)
    {
        SetProperty(ref _isSelected, value, nameof(IsSelected));
    }

    private string GetDefaultName()
    {
        // Trimming the trailing separator lets "C:\repos\game\" yield "game". A root path such as
        // "C:\" yields an empty file name, so the whole path is used instead.
        var name = System.IO.Path.GetFileName(System.IO.Path.TrimEndingDirectorySeparator(Path));
        return string.IsNullOrEmpty(name) ? Path : name;
    }
}
