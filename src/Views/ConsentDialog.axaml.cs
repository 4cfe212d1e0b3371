/*
 * Shows three legal documents in embedded native web views, switched by tab buttons. On first show
 * all three views are created and added together, so switching tabs only toggles visibility and
 * never reloads a page. After a successful navigation each view gets a dark-theme script and is
 * marked ready. Every tab switch and every readiness change goes through ShowOnlySelectedWebView,
 * which reads _selectedWebView and the three ready flags to decide which view is visible and
 * whether the loading overlay covers it. Links that leave a document are cancelled in the view and
 * handed to ExternalLinkLauncher.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using CalveTro.Shared.Controls;
using CalveTro.Shared.Services;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Avalonia.Styling;
using Avalonia.Media;
using Avalonia.VisualTree;
using Avalonia.Threading;

namespace CalveTro.Creator.Views;

public partial class ConsentDialog : UserControl
{
    /// <summary>
    /// These stay null until EnsureWebViewsCreated runs, so code that runs before then null-checks
    /// them or compares them by reference.
    /// </summary>
    private NativeWebView? _userAgreementWebView;
    private NativeWebView? _privacyPolicyWebView;
    private NativeWebView? _thirdPartySharingWebView;
    private bool _webViewsCreated;
    /// <summary>
    /// Each flag is set once its view finishes a successful navigation and is never reset, so
    /// returning to a loaded tab shows it without the overlay.
    /// </summary>
    private bool _userAgreementReady;
    private bool _privacyPolicyReady;
    private bool _thirdPartySharingReady;
    /// <summary>
    /// Null until a tab is first shown; ShowOnlySelectedWebView then falls back to the user
    /// agreement view.
    /// </summary>
    private NativeWebView? _selectedWebView;

    /// <summary>
    /// Adds a style element with a fixed id and installs one MutationObserver per page, guarded by
    /// a window property so a repeated run adds no second observer. If the page removes the element
    /// or changes its text, the next DOM mutation restores it.
    /// </summary>
    private const string DarkThemeScript = """
        (() => {
            const css = `
                html, body {
                    background: #1f2024 !important;
                    color: #e7e9ed !important;
                    color-scheme: dark !important;
                }
                body {
                    margin: 0 !important;
                    padding: 18px !important;
                }
                body, p, li, div, span, section, article, header, main, footer,
                h1, h2, h3, h4, h5, h6, label, strong, em, small,
                table, thead, tbody, tr, td, th {
                    color: #e7e9ed !important;
                    border-color: #3a3a3f !important;
                }
                table {
                    background: #23252a !important;
                    border-collapse: collapse !important;
                }
                th, thead, thead tr, thead td {
                    background: #30333a !important;
                    color: #f4f6f8 !important;
                }
                td, tr, tbody, blockquote, pre, code,
                .card, [class*="card"], [class*="Card"],
                .container, [class*="container"], [class*="Container"],
                .content, [class*="content"], [class*="Content"],
                .section, [class*="section"], [class*="Section"] {
                    background-color: #26282c !important;
                    color: #e7e9ed !important;
                    border-color: #3a3a3f !important;
                    box-shadow: none !important;
                }
                a, a * {
                    color: #ffb45a !important;
                }
                hr {
                    border-color: #3a3a3f !important;
                }
                img, svg {
                    background: transparent !important;
                }
                input, textarea, select, button {
                    background-color: #2b2e34 !important;
                    color: #e7e9ed !important;
                    border-color: #4a4d55 !important;
                }
            `;
            const ensureStyle = () => {
                let style = document.getElementById('calvetro-legal-dark-theme');
                if (!style) {
                    style = document.createElement('style');
                    style.id = 'calvetro-legal-dark-theme';
                    document.head.appendChild(style);
                }
                // Writing the text is itself a mutation, so an unchanged text is left alone.
                if (style.textContent !== css) style.textContent = css;
            };
            ensureStyle();
            if (!window.__calvetroLegalDarkObserver) {
                window.__calvetroLegalDarkObserver = new MutationObserver(ensureStyle);
                window.__calvetroLegalDarkObserver.observe(document.documentElement, { childList: true, subtree: true });
            }
        })();
        """;

    public ConsentDialog()
    {
        InitializeComponent();
        // Views are built on Loaded rather than in the constructor, so the first one appears with
        // the user agreement tab active.
        Loaded += OnLoaded;
    }

    private void OnLoaded(object? sender, RoutedEventArgs e)
    {
        ShowUserAgreementWebView();
    }

    private void OnUserAgreementTabClicked(object? sender, RoutedEventArgs e)
    {
        ShowUserAgreementWebView();
    }

    private void OnPrivacyPolicyTabClicked(object? sender, RoutedEventArgs e)
    {
        ShowPrivacyPolicyWebView();
    }

    private void OnThirdPartySharingTabClicked(object? sender, RoutedEventArgs e)
    {
        ShowThirdPartySharingWebView();
    }

    private void EnsureWebViewsCreated()
    {
        if (_webViewsCreated)
        {
            return;
        }

        // The flag is set before the views are built, so later calls return at once and never add
        // a second set of views to DocumentWebHost.
        _webViewsCreated = true;
        _userAgreementWebView = CreateWebView(LegalDocumentLinks.UserAgreementUrl);
        _privacyPolicyWebView = CreateWebView(LegalDocumentLinks.PrivacyPolicyUrl);
        _thirdPartySharingWebView = CreateWebView(LegalDocumentLinks.ThirdPartySharingUrl);

        DocumentWebHost.Children.Add(_userAgreementWebView);
        DocumentWebHost.Children.Add(_privacyPolicyWebView);
        DocumentWebHost.Children.Add(_thirdPartySharingWebView);

        // _selectedWebView may still be null here, so this call selects the user agreement view by
        // default and hides the other two.
        ShowOnlySelectedWebView();
    }

    private void ShowUserAgreementWebView()
    {
        // Must run before the assignment below, because the view field is null until creation.
        EnsureWebViewsCreated();
        SetActiveTab(UserAgreementTab);
        _selectedWebView = _userAgreementWebView;
        ShowOnlySelectedWebView();
    }

    private void ShowPrivacyPolicyWebView()
    {
        EnsureWebViewsCreated();
        SetActiveTab(PrivacyPolicyTab);
        _selectedWebView = _privacyPolicyWebView;
        ShowOnlySelectedWebView();
    }

    private void ShowThirdPartySharingWebView()
    {
        EnsureWebViewsCreated();
        SetActiveTab(ThirdPartySharingTab);
        _selectedWebView = _thirdPartySharingWebView;
        ShowOnlySelectedWebView();
    }

    private NativeWebView CreateWebView(string url)
    {
        var webView = new NativeWebView
        {
            Source = new Uri(url)
        };
        webView.EnvironmentRequested += OnEnvironmentRequested;
        // A failed navigation leaves the view unready, so the overlay keeps covering it while it
        // is selected.
        webView.NavigationCompleted += async (_, args) =>
        {
            if (!args.IsSuccess)
            {
                return;
            }

            try
            {
                await webView.InvokeScript(DarkThemeScript);
                MarkWebViewReady(webView);
            }
            catch
            {
                // If the script throws, the view is still marked ready, so the page appears
                // without dark styling instead of staying behind the overlay.
                MarkWebViewReady(webView);
            }
        };
        // A navigation is let through only when its request is null or, ignoring case, equals this
        // view's starting URL. Any other target, such as a clicked link to another page, is opened
        // externally and cancelled here.
        webView.NavigationStarted += (_, args) =>
        {
            if (args.Request is null ||
                string.Equals(args.Request.ToString(), url, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            ExternalLinkLauncher.Open(args.Request.ToString());
            args.Cancel = true;
        };
        // Requests for a new window are always passed to the external launcher and marked handled,
        // so no extra embedded window opens.
        webView.NewWindowRequested += (_, args) =>
        {
            ExternalLinkLauncher.Open(args.Request?.ToString());
            args.Handled = true;
        };

        return webView;
    }

    private void SetActiveTab(Button activeTab)
    {
        // Each button gets or loses the "active" class, so only the button passed in is styled as
        // selected.
        UserAgreementTab.Classes.Set("active", activeTab == UserAgreementTab);
        PrivacyPolicyTab.Classes.Set("active", activeTab == PrivacyPolicyTab);
        ThirdPartySharingTab.Classes.Set("active", activeTab == ThirdPartySharingTab);
    }

    private void MarkWebViewReady(NativeWebView webView)
    {
        // The view is matched to its flag by reference. A view matching no field sets no flag, but
        // visibility and the overlay are still refreshed.
        if (webView == _userAgreementWebView)
        {
            _userAgreementReady = true;
        }
        else if (webView == _privacyPolicyWebView)
        {
            _privacyPolicyReady = true;
        }
        else if (webView == _thirdPartySharingWebView)
        {
            _thirdPartySharingReady = true;
        }

        ShowOnlySelectedWebView();
    }

    private void ShowOnlySelectedWebView()
    {
        _selectedWebView ??= _userAgreementWebView;
        if (_userAgreementWebView is not null)
        {
            _userAgreementWebView.IsVisible = _selectedWebView == _userAgreementWebView;
        }

        if (_privacyPolicyWebView is not null)
        {
            _privacyPolicyWebView.IsVisible = _selectedWebView == _privacyPolicyWebView;
        }

        if (_thirdPartySharingWebView is not null)
        {
            _thirdPartySharingWebView.IsVisible = _selectedWebView == _thirdPartySharingWebView;
        }

        // Example: the privacy tab is selected before its page loads, so the overlay shows. When
        // its navigation completes, MarkWebViewReady calls here again and the overlay is hidden.
        DocumentLoadingOverlay.IsVisible = !IsSelectedWebViewReady();
    }

    private bool IsSelectedWebViewReady()
    {
        if (_selectedWebView == _userAgreementWebView)
        {
            return _userAgreementReady;
        }

        if (_selectedWebView == _privacyPolicyWebView)
        {
            return _privacyPolicyReady;
        }

        return _selectedWebView == _thirdPartySharingWebView && _thirdPartySharingReady;
    }

    private static void OnEnvironmentRequested(object? sender, WebViewEnvironmentRequestedEventArgs args)
    {
        // The event args are matched by runtime type name, so nothing needs a compile-time
        // reference to the WebView2 type. On other back ends the environment is left unchanged.
        if (args.GetType().Name != "WindowsWebView2EnvironmentRequestedEventArgs")
        {
            return;
        }

        var cacheRoot = AppDataPaths.GetDirectoryPath("WebView2");
        // The folder is created before it is assigned as the WebView2 user data folder.
        Directory.CreateDirectory(cacheRoot);
        SetEnvironmentProperty(args, "ProfileName", "LegalDocsPreview");
        SetEnvironmentProperty(args, "UserDataFolder", cacheRoot);
    }

    private static void SetEnvironmentProperty(object environmentArgs, string propertyName, string value)
    {
        // Set by reflection. A property that is missing or read-only is skipped without an error.
        var property = environmentArgs.GetType().GetProperty(propertyName);
        if (property is not null && property.CanWrite)
        {
            property.SetValue(environmentArgs, value);
        }
    }
}
