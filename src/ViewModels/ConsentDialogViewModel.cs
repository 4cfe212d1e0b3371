/*
 * Full-screen agreement dialog whose Agree command only calls the OnAgreed handler, if one is set.
 */
using System;
using CommunityToolkit.Mvvm.Input;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// 用户协议与隐私协议全屏弹窗 ViewModel
/// </summary>
public partial class ConsentDialogViewModel : ViewModelBase
{
    public Action? OnAgreed { get; set; }

    [RelayCommand]
    private void Agree()
    {
        OnAgreed?.Invoke();
    }
}
