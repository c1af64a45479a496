// Stand-in for Standard Assets' CrossPlatformInput: virtual axes kept by name, which a joystick
// updates and the player's controller reads.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        // A later axis of the same name replaces an earlier one.
        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            axes[axis.name] = axis;
        }

        public static float GetAxis(string name)
        {
            return axes.TryGetValue(name, out var axis) ? axis.value : 0;
        }

        public class VirtualAxis
        {
            public string name { get; }
            internal float value;

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public void Update(float value)
            {
                this.value = value;
            }
        }
    }
}
