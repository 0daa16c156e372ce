// Stand-in for EasyEditor's Inspector attribute: an editor hint (group, renderer, button for a method), without effect here.
using System;

namespace EasyEditor
{
    public class InspectorAttribute : Attribute
    {
        public string group;
        public string rendererType;
    }
}
