/*
 * Options for root motion extraction by axis set or rotation axis, for wrap behaviour, and for how
 * root motion is computed.
 */
namespace Mixamo {
    public enum RootMotionExtractionType {
        None,
        Z,
        X,
        Y,
        XY,
        YZ,
        XZ,
        XYZ
    }

    public enum RootMotionRotExtractionType {
        None,
        X,
        Y,
        Z
    }

    public enum MixamoWrapMode {
        ClampForever,
        Loop
    }
}

/// <summary>
/// Declared outside the Mixamo namespace, so code uses it without that qualifier.
/// </summary>
public enum RootMotionComputationMode {
    ZTranslation,
    XZTranslation,
    TranslationAndRotation
}
