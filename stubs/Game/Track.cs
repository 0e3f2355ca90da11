// Stand-in for the game's 3D track and its generation (not the game's code): one straight track
// along +Z from the origin, cut into chunks of equal length with a waypoint every few metres. It
// answers where a point is along the track, which chunk and waypoint are below it and what lies
// ahead, which is what the race asks of it.
using System.Collections.Generic;
using UnityEngine;

public class TrackWaypoint : IDataSerializable
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public float halfWidth = 6f;
    public float height = 2f;
    public float trackDistanceAbsolute;
    public float trackDistanceNormalized;

    public Vector3 forward { get { return rotation * Vector3.forward; } }
    public Vector3 tangent { get { return forward; } }
    public Vector3 right { get { return rotation * Vector3.right; } }

    /// <summary>A point across the track, lateral metres right of the middle.</summary>
    public Vector3 GetTrackPosition(float lateral)
    {
        return position + right * lateral;
    }

    public Vector3 GetTrackNormal(float lateral)
    {
        return rotation * Vector3.up;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("rotation", ref rotation);
        dataSerializer.Serialize("halfWidth", ref halfWidth);
        dataSerializer.Serialize("height", ref height);
    }
}

public class TrackMeshGenerator
{
    public TrackMeshGeneratorType type = TrackMeshGeneratorType.Default;
    public bool hasFloor = true;
}

public class TrackChunkStartPosition : IDataSerializable
{
    public Vector3 position;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
    }
}

public class TrackChunk : IDataSerializable
{
    public int index;
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public TrackWaypoint[] waypoints;
    public TrackMeshGenerator trackMeshGenerator = new TrackMeshGenerator();
    float length;

    public TrackWaypoint[] interpolatedWaypoints { get { return waypoints; } }

    public TrackChunk() { }

    public TrackChunk(int indexVal, float start, float lengthVal, float spacing, float trackLength)
    {
        index = indexVal;
        length = lengthVal;
        position = new Vector3(0, 0, start);
        int count = Mathf.Max(2, Mathf.RoundToInt(length / spacing) + 1);
        waypoints = new TrackWaypoint[count];
        for (int i = 0; i < count; i++)
        {
            float d = start + length * i / (count - 1);
            waypoints[i] = new TrackWaypoint
            {
                position = new Vector3(0, 0, d),
                trackDistanceAbsolute = d,
                trackDistanceNormalized = trackLength > 0 ? d / trackLength : 0,
            };
        }
    }

    public float Length()
    {
        return length;
    }

    /// <summary>The point distance metres into this chunk, in the middle of the track.</summary>
    public TrackChunkHitInfo CalculateHitInfo(float distance)
    {
        return CalculateHitInfo(position + Vector3.forward * distance);
    }

    public TrackChunkHitInfo CalculateHitInfo(Vector3 point)
    {
        float along = Mathf.Clamp(point.z - position.z, 0, length);
        int i = Mathf.Clamp(Mathf.RoundToInt(along / length * (waypoints.Length - 1)), 0, waypoints.Length - 1);
        TrackWaypoint w = waypoints[i];
        return new TrackChunkHitInfo
        {
            chunk = this,
            waypoint = w,
            hitPoint = new Vector3(point.x, position.y, point.z),
            point = new Vector3(point.x, position.y, point.z),
            hitForward = w.forward,
            hitNormal = Vector3.up,
            normal = Vector3.up,
            hitRotate = w.rotation,
            hitDistance = point.y - position.y,
            pathPlaneDistance = point.y - position.y,
            pathTangetDistance = point.x,
        };
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("rotation", ref rotation);
        dataSerializer.Serialize("waypoints", ref waypoints, DefaultDataSerializableFactory<TrackWaypoint>.Instance);
    }
}

/// <summary>What is below a point: the chunk (null off the track), the nearest waypoint and the offsets.</summary>
public struct TrackChunkHitInfo
{
    public TrackChunk chunk;
    public TrackWaypoint waypoint;
    public Vector3 hitPoint;
    public Vector3 point;
    public Vector3 hitForward;
    public Vector3 hitNormal;
    public Vector3 normal;
    public Quaternion hitRotate;
    public float hitDistance;
    public float pathPlaneDistance;
    public float pathTangetDistance;
    public bool hitPlatform;
}

public class TrackPoint
{
    public Vector3 position;
}

/// <summary>The items placed on one chunk.</summary>
public class TrackChunkBehavior : MonoBehaviour
{
    public TrackChunk chunk;
    public List<BaseItem> items = new List<BaseItem>();

    public void AddItem(BaseItem item)
    {
        items.Add(item);
        item.attachedChunk = this;
    }

    public void RemoveItem(BaseItem item)
    {
        items.Remove(item);
        if (item.attachedChunk == this) item.attachedChunk = null;
    }

    public TrackPoint[] GetTrackPoints()
    {
        TrackPoint[] points = new TrackPoint[chunk.waypoints.Length];
        for (int i = 0; i < points.Length; i++) points[i] = new TrackPoint { position = chunk.waypoints[i].position };
        return points;
    }
}

public class TrackPath
{
    public readonly List<TrackChunk> chunks = new List<TrackChunk>();
    readonly Dictionary<TrackChunk, TrackChunkBehavior> behaviors = new Dictionary<TrackChunk, TrackChunkBehavior>();
    public float length;

    public TrackPath(float lengthVal, float chunkLength, Transform parent)
    {
        length = lengthVal;
        for (float start = 0; start < length; start += chunkLength)
        {
            TrackChunk chunk = new TrackChunk(chunks.Count, start, Mathf.Min(chunkLength, length - start), 10f, length);
            chunks.Add(chunk);
            GameObject go = new GameObject("Chunk" + chunk.index);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = chunk.position;
            TrackChunkBehavior behavior = go.AddComponent<TrackChunkBehavior>();
            behavior.chunk = chunk;
            behaviors[chunk] = behavior;
        }
    }

    public TrackChunk GetChunk(int index)
    {
        return index >= 0 && index < chunks.Count ? chunks[index] : null;
    }

    public TrackChunkBehavior GetChunkBehavior(TrackChunk chunk)
    {
        TrackChunkBehavior b;
        return chunk != null && behaviors.TryGetValue(chunk, out b) ? b : null;
    }

    /// <summary>What is below a point; no chunk when it is before the start or past the end.</summary>
    public TrackChunkHitInfo GetChunkBelowInfo(Vector3 point)
    {
        foreach (TrackChunk c in chunks)
            if (point.z >= c.position.z && point.z <= c.position.z + c.Length())
                return c.CalculateHitInfo(point);
        return new TrackChunkHitInfo();
    }

    public TrackChunkHitInfo GetChunkBelowInfoWithoutPlatforms(Vector3 point, Vector3 direction, Vector3 forward, float radius)
    {
        return GetChunkBelowInfo(point);
    }

    /// <summary>The point distanceAhead metres further along the track than absDistance.</summary>
    public TrackChunkHitInfo GetChunkAheadInfo(TrackChunk chunk, float absDistance, float distanceAhead)
    {
        return GetChunkBelowInfo(new Vector3(0, 0, absDistance + distanceAhead));
    }
}

/// <summary>The race's track: built when the race scene loads.</summary>
public class TrackManager : MonoBehaviour
{
    public static TrackManager Instance;

    public float trackLength = 2000f;
    public float chunkLength = 100f;
    public bool TutorialActive;
    public TrackPath CurrentPath;

    public bool InsidePortal
    {
        get { return CharHelper.GetAvatar() != null && CharHelper.GetAvatarFlags().insidePortal; }
    }

    void Awake()
    {
        Instance = this;
        CurrentPath = new TrackPath(trackLength, chunkLength, transform);
    }
}
