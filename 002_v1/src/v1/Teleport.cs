/*
 * Sets TypeName to "Teleport"; each constructor first runs the base parameterless constructor,
 * which creates OutputMessageList.
 */
using UnityEngine;

namespace v1
{
    public class Teleport:GenericTeleport
    {
        public Teleport()
        {
            TypeName = "Teleport";
        }

        public Teleport(string teleportName, char groupId, int teleportId)
        {
            TypeName = "Teleport";

            TeleportName = teleportName;

            TeleportGroupId = groupId;

            TeleportId = teleportId;
        }


        /// <summary>
        /// This method is not marked override, so a call through a GenericTeleport reference runs
        /// the base method instead.
        /// </summary>
        public void ExecuteTeleport(Vector2 position, CubeType cubeType)
        {
        }
    }
}
