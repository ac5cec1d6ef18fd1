/*
 * Board tile contract: board and scene positions, type name, transform and per-layer cubes.
 */
using UnityEngine;

namespace v1
{
    public interface IBoardTile
    {
        Vector2 PositionInBoard { get; set; }
        Vector3 PositionInScene { get; }
        string TypeName { get; }
        Transform TileSceneObject { get; }

        GenericCube[] LayerCubeData { get; set; }
    }
}
