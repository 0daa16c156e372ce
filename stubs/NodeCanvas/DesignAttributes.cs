// Stand-in for ParadoxNotion's design attributes: editor hints on tasks and their fields, without effect here.
using System;

namespace ParadoxNotion.Design
{
    public class CategoryAttribute : Attribute
    {
        /// <summary>
        /// ParadoxNotion's attribute keeps the category in a field; this stub drops it.
        /// </summary>
        public CategoryAttribute(string category)
        {
        }
    }

    public class IconAttribute : Attribute
    {
        public IconAttribute(string iconName, bool fixedColor = false)
        {
        }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }

    public class BlackboardOnlyAttribute : Attribute
    {
    }

    public class SliderFieldAttribute : Attribute
    {
        public SliderFieldAttribute(float left, float right)
        {
        }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string fieldName, bool checkValue)
        {
        }
    }
}
