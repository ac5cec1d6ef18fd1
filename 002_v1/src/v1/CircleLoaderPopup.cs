/*
 * Popup whose Start only binds node to the "TransformNode" child.
 */
using UnityEngine;

namespace v1
{
    public class CircleLoaderPopup : BasePopup
    {

        public override void Start()
        {
            node = transform.Find("TransformNode");
        }

    }
}
