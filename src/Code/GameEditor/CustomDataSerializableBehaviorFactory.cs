/*
 * Maps an IDataSerializable to a new custom behavior object by testing its runtime type against a
 * fixed list of types, one test after another. Each call returns a fresh instance, or null when no
 * type matches.
 */
using Code.GameEditor;

namespace Code.GameEditor {
  public class CustomDataSerializableBehaviorFactory {

    /// <summary>
    /// Returns a custom behavior if exists for a given IDataSerializable.
    /// </summary>
    /// <param name="data">Data to check.</param>
    /// <returns>Custom behavior if exists.</returns>
    public static CustomDataSerializableBehavior GetCustomBehavior(IDataSerializable data) {
      //Cases
      if (data is TrackWaypoint) return new CustomDataSerializableWaypointBehavior();
      // The tests run in order and the first match returns, so if one of these types derives from
      // another, the derived type must be tested earlier or its case is never reached.
      if (data is SegmentItemReferenceSelector) return new CustomDataSerializableSegmentItemReferenceSelectorBehavior();
      if (data is SegmentItemReferenceRail) return new CustomDataSerializableSegmentItemReferenceRailBehavior();
      if (data is SegmentItemReference) return new CustomDataSerializableSegmentItemReferenceBehavior();
      if (data is ItemReference) return new CustomDataSerializableItemReferenceBehavior();
      if (data is TrackChunk) return new CustomDataSerializableTrackChunkBehavior();
      if (data is TrackChunkStartPosition) return new CustomDataSerializableTrackChunkStartPositionBehavior();
      if (data is SegmentItemReferenceRailPoint) return new CustomDataSerializableSegmentItemReferenceRailPointBehavior();
      if (data is ItemReferenceEditableTransform) return new CustomDataSerializableItemReferenceEditableTransformBehavior();

      // Null means the data has no custom behavior, so callers must check for it.
      return null;
    }
  }

}
