/*
 * A board object exposes its transform, type name, positions and output messages, and has Update,
 * Destroy and InDirectDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public interface IGameObject
    {
        Transform SceneObject { get; }
        string TypeName { get; }
        List<MessageData> OutputMessageList { get; }
        Vector2 PositionInBoard { get; }
        Vector3 PositionInScene { get; }

        void Update();
        void Destroy();

        void InDirectDestroy();
    }
}
