/*
 * Enumerations for ad targeting metadata (gender, marital status, education level), screen
 * orientation, zone type and in-app purchase engagement. None sets explicit values, so each member
 * numbers from 0 in declared order, and Unknown is 0 in each of the three metadata enums.
 */
using System;

namespace AdColony
{
    public enum AdMetadataGenderType
    {
        Unknown,
        Male,
        Female
    }

    public enum AdMetadataMaritalStatusType
    {
        Unknown,
        Single,
        Married
    }

    public enum AdMetadataEducationLevelType
    {
        Unknown,
        GradeSchool,
        SomeHighSchool,
        HighSchool,
        SomeCollege,
        AssociateDegree,
        BachelorDegree,
        GraduateDegree
    };

    public enum AdOrientationType
    {
        AdColonyOrientationPortrait,
        AdColonyOrientationLandscape,
        AdColonyOrientationAll
    };

    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative
    };

    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard,
        AdColonyIAPEngagementOverlay
    };
}
