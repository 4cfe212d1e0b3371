/*
 * Builds an account view from an optional UserInfo: name, short id, role flags and avatar initial
 * are fixed in the constructor, while the role badge text is recomputed on each read and
 * re-notified on culture change. The avatar image is fetched in the background and appears only if
 * download and decode succeed. Logout is delegated to whatever handler the owner sets in
 * OnLogoutRequested.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// 账户管理页面的视图模型
/// </summary>
public partial class AccountsPageViewModel : ViewModelBase
{
    private readonly LocalizationService _localization;

    public AccountsPageViewModel(UserInfo? userInfo = null, LocalizationService? localization = null)
    {
        _localization = localization ?? LocalizationService.Instance;
        // Without user info the name is the localized not-signed-in text, fixed at construction,
        // and the initial is taken from that text.
        NickName = userInfo?.NickName ?? _localization.GetString("Account.NotSignedIn");
        ShortId = userInfo?.ShortId ?? "";
        AvatarInitial = BuildAvatarInitial(NickName);
        IsAddonAuthor = userInfo?.IsAddonAuthor ?? false;
        IsAuthor = userInfo?.IsAuthor ?? false;
        _localization.CultureChanged += OnCultureChanged;

        var avatarUrl = CdnService.Resolve(userInfo?.AvatarUrl);
        if (avatarUrl != null)
        {
            // Fire-and-forget; LoadAvatarAsync catches its own failures so none escape unobserved.
            _ = LoadAvatarAsync(avatarUrl);
        }
    }

    /// <summary>
    /// 登出请求回调
    /// </summary>
    public Action? OnLogoutRequested { get; set; }
    
    /// <summary>
    /// 登出命令
    /// </summary>
    [RelayCommand]
    private void Logout()
    {
        OnLogoutRequested?.Invoke();
    }
    
    [ObservableProperty]
    private Bitmap? _avatarBitmap;
    
    /// <summary>
    /// 用户昵称
    /// </summary>
    public string NickName { get; }
    
    /// <summary>
    /// 用户短 ID
    /// </summary>
    public string ShortId { get; }

    public bool IsAddonAuthor { get; }

    public bool IsAuthor { get; }

    public string AccountRoleBadgeText => BuildRoleBadgeText();

    public string AvatarInitial { get; }

    public bool HasAccountRoleBadge => !string.IsNullOrWhiteSpace(AccountRoleBadgeText);

    /// <summary>
    /// These three mutually exclusive flags let the view choose one badge style per role
    /// combination.
    /// </summary>
    public bool HasBothAccountRoles => IsAuthor && IsAddonAuthor;

    public bool IsCreatorOnly => IsAuthor && !IsAddonAuthor;

    public bool IsDeveloperOnly => IsAddonAuthor && !IsAuthor;

    private void OnCultureChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(AccountRoleBadgeText));
        OnPropertyChanged(nameof(HasAccountRoleBadge));
    }

    /// <summary>
    /// Both roles join the two localized labels with ' | '; no role gives an empty string, which
    /// makes HasAccountRoleBadge false.
    /// </summary>
    private string BuildRoleBadgeText()
    {
        if (IsAuthor && IsAddonAuthor)
        {
            return _localization.GetString("Account.Role.Creator") + " | " + _localization.GetString("Account.Role.Developer");
        }

        if (IsAuthor)
        {
            return _localization.GetString("Account.Role.Creator");
        }

        if (IsAddonAuthor)
        {
            return _localization.GetString("Account.Role.Developer");
        }

        return "";
    }

    /// <summary>
    /// Takes the first text element so a surrogate pair or combining sequence stays whole; for
    /// example '  alice ' gives 'A', and a blank name gives 'M'.
    /// </summary>
    private static string BuildAvatarInitial(string nickName)
    {
        if (string.IsNullOrWhiteSpace(nickName))
            return "M";

        var trimmed = nickName.Trim();
        var next = StringInfo.GetNextTextElement(trimmed);
        return next.ToUpperInvariant();
    }

    private async Task LoadAvatarAsync(string url)
    {
        try
        {
            var data = await ApiService.DownloadByteArrayAsync(url);
            using var ms = new MemoryStream(data);
            var bitmap = new Bitmap(ms);

            // AvatarBitmap is bound by the view, so the assignment is posted to the UI thread.
            await Dispatcher.UIThread.InvokeAsync(() => AvatarBitmap = bitmap);
        }
        catch { /* 头像加载失败，保持隐藏 */ }
    }
}
