// Stands in for UnityEngine.LayerMask: layer names over the project's fixed layer table.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own layer names that the game's code uses
        // (enemy is 9 and Grabbed 19, as UnitControl's layer numbers show).
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "GoopaloBody";
            names[9] = "enemy";
            names[10] = "phys2";
            names[11] = "UnderGround";
            names[19] = "Grabbed";
        }

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        /// <summary>The layer's number, or -1 for a name the table lacks.</summary>
        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
