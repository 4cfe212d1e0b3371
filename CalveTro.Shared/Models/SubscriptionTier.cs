namespace CalveTro.Shared.Models;

public record SubscriptionTier(
    long Id,
    string AuthorId,
    int TierLevel,
    int MonthlyPrice,
    string Title,
    string BenefitContent,
    bool IsEnabled,
    bool IsSeason,
    int? SeasonTotalPrice,
    int? SeasonTotalDays,
    DateTime? SeasonStartAt,
    DateTime? SeasonEndAt,
    int? SeasonMinPrice,
    string WelcomeMsg,
    int ActiveSubscriberCount);

/// <summary>One tier as the save call sends it; the server keys tiers by author and TierLevel.</summary>
public record SubscriptionTierSaveItem(
    string BenefitContent,
    int IsEnabled,
    int IsSeason,
    int? MonthlyPrice,
    DateTime? SeasonEndAt,
    int? SeasonMinPrice,
    int? SeasonTotalPrice,
    int TierLevel,
    string Title,
    string WelcomeMsg);
