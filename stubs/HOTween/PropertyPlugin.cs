// Stand-in for HOTween (Holoville.HOTween.Plugins): the plug-in that moves one field or property (float, Vector2, Vector3, Color, Quaternion).
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	internal class PropertyPlugin
	{
		readonly object target;
		readonly PropertyInfo property;
		readonly FieldInfo fieldInfo;
		readonly object endValue;
		readonly bool isRelative;

		// Additive values (a Vector3 of Euler angles for a Quaternion member too) go start + change * eased.
		object start;
		object change;
		bool eulerAngles;
		// A Quaternion given for a Quaternion member is slerped.
		bool slerp;
		Quaternion startRotation;
		Quaternion endRotation;

		PropertyPlugin (object target, PropertyInfo property, FieldInfo field, object endValue, bool isRelative)
		{
			this.target = target;
			this.property = property;
			this.fieldInfo = field;
			this.endValue = endValue;
			this.isRelative = isRelative;
		}

		// Finds the public field or property by name; null (with a printed line) when it can't be tweened.
		public static PropertyPlugin Create (object target, string name, object endValue, bool isRelative)
		{
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			FieldInfo field = null;
			if (property == null || !property.CanRead || !property.CanWrite)
			{
				property = null;
				field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			}
			Type memberType = property != null ? property.PropertyType : field != null ? field.FieldType : null;
			// Only float, Vector2, Vector3, Color and Quaternion members are accepted here, while
			// HOTween itself also has plug-ins for other types such as int, Rect and string.
			bool fits = memberType != null && endValue != null && (
				(memberType == typeof(float) && endValue is IConvertible) ||
				(memberType == typeof(Quaternion) && (endValue is Vector3 || endValue is Quaternion)) ||
				((memberType == typeof(Vector2) || memberType == typeof(Vector3) || memberType == typeof(Color)) && endValue.GetType() == memberType));
			if (!fits)
			{
				Debug.Log("HOTween: can't tween " + type.Name + "." + name + " to " + endValue);
				return null;
			}
			if (memberType == typeof(float)) endValue = Convert.ToSingle(endValue);
			return new PropertyPlugin(target, property, field, endValue, isRelative);
		}

		object Value
		{
			get { return property != null ? property.GetValue(target, null) : fieldInfo.GetValue(target); }
			set
			{
				if (property != null) property.SetValue(target, value, null);
				else fieldInfo.SetValue(target, value);
			}
		}

		public void Startup ()
		{
			object current = Value;
			if (current is Quaternion)
			{
				Quaternion rotation = (Quaternion)current;
				if (endValue is Quaternion)
				{
					slerp = true;
					startRotation = rotation;
					endRotation = isRelative ? rotation * (Quaternion)endValue : (Quaternion)endValue;
					return;
				}
				eulerAngles = true;
				current = rotation.eulerAngles;
			}
			start = current;
			change = isRelative ? endValue : Subtract(endValue, current);
		}

		// eased: 0 at the start, 1 at the end; steps: whole changes already added (incremental loops).
		public void Apply (float eased, int steps)
		{
			if (slerp)
			{
				Value = Quaternion.Slerp(startRotation, endRotation, eased);
				return;
			}
			object value = Add(start, Scale(change, steps + eased));
			Value = eulerAngles ? Quaternion.Euler((Vector3)value) : value;
		}

		static object Add (object a, object b)
		{
			if (a is float) return (float)a + (float)b;
			if (a is Vector2) return (Vector2)a + (Vector2)b;
			if (a is Vector3) return (Vector3)a + (Vector3)b;
			Color c = (Color)a, d = (Color)b;
			return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
		}

		static object Subtract (object a, object b)
		{
			if (a is float) return (float)a - (float)b;
			if (a is Vector2) return (Vector2)a - (Vector2)b;
			if (a is Vector3) return (Vector3)a - (Vector3)b;
			Color c = (Color)a, d = (Color)b;
			return new Color(c.r - d.r, c.g - d.g, c.b - d.b, c.a - d.a);
		}

		static object Scale (object a, float k)
		{
			if (a is float) return (float)a * k;
			if (a is Vector2) return (Vector2)a * k;
			if (a is Vector3) return (Vector3)a * k;
			Color c = (Color)a;
			return new Color(c.r * k, c.g * k, c.b * k, c.a * k);
		}
	}
}
