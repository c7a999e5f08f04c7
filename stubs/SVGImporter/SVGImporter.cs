// Stand-in for the SVG Importer plugin's asset and renderer: keeps which vector graphic a renderer shows, draws nothing.
using UnityEngine;

namespace SVGImporter
{
    public class SVGAsset : Object
    {
        internal SVGAsset()
        {
        }
    }

    public class SVGRenderer : MonoBehaviour
    {
        public SVGAsset vectorGraphics;
    }
}
