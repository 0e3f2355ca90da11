/*
 * Marker types for the level editor: an empty base class and one empty subclass for each kind of
 * editor data, such as waypoints, rails, rail points, track chunks and item references. None of
 * them declares members, so each subclass differs from the base only by its type.
 */
namespace Code.GameEditor {
  /// <summary>
  /// 关卡编辑器里一种数据的专门编辑方式
  /// </summary>
  public class CustomDataSerializableBehavior {
  }

  public class CustomDataSerializableWaypointBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableSegmentItemReferenceSelectorBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableSegmentItemReferenceRailBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableSegmentItemReferenceBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableItemReferenceBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableTrackChunkBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableTrackChunkStartPositionBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableSegmentItemReferenceRailPointBehavior : CustomDataSerializableBehavior { }
  public class CustomDataSerializableItemReferenceEditableTransformBehavior : CustomDataSerializableBehavior { }
}
