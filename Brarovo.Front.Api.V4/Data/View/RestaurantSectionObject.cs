/*
 * Serializable shapes that describe the objects of a restaurant section view. A base class holds
 * the integer position X, Y, Z, a double angle and the integer width and height, set once through
 * its constructor. The ellipse, rectangle, image, text mark and table subclasses each add their
 * own payload and pass the geometry on unchanged. Color and Font are small value structs used by
 * the subclasses.
 */
using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;

namespace Brarovo.Front.Api.V4.Data.View
{
	[Serializable]
	public class RestaurantSectionObject
	{
		public RestaurantSectionObject(int x, int y, int z, double angle, int width, int height)
		{
			X = x;
			Y = y;
			Z = z;
			Angle = angle;
			Width = width;
			Height = height;
		}

		public int X { get; private set; }
		public int Y { get; private set; }
		public int Z { get; private set; }
		public double Angle { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
	}

	[Serializable]
	public class RestaurantSectionEllipse : RestaurantSectionObject
	{
		public RestaurantSectionEllipse(Color color, int x, int y, int z, double angle, int width, int height) 
			: base(x, y, z, angle, width, height)
		{
			Color = color;
		}

		public Color Color { get; private set; }
	}

	[Serializable]
	public class RestaurantSectionImage : RestaurantSectionObject
	{
		public RestaurantSectionImage(string imageBase64, int x, int y, int z, double angle, int width, int height)
			: base(x, y, z, angle, width, height)
		{
            // The image arrives as a base64 string and is stored as given, with no decoding or
            // validation.
            ImageBodyBase64Coded = imageBase64;
		}



		public string ImageBodyBase64Coded { get; private set; }
	}

	[Serializable]
	public class RestaurantSectionMark : RestaurantSectionObject
	{
		/// <summary>
		/// Unlike the other shapes, the mark's Text, Color and Font have public setters and can be
		/// changed after construction. The text is not checked for null.
		/// </summary>
		public RestaurantSectionMark(string text, Font font, Color color, int x, int y, int z, double angle, int width, int height)
			: base(x, y, z, angle, width, height)
		{
			Text = text;
			Font = font;
			Color = color;
		}

		public string Text { get; set; }
		public Color Color { get; set; }
		public Font Font { get; set; }
	}

	[Serializable]
	public class RestaurantSectionRectangle : RestaurantSectionObject
	{
		public RestaurantSectionRectangle(Color color, int x, int y, int z, double angle, int width, int height)
			: base(x, y, z, angle, width, height)
		{
			Color = color;
		}

		public Color Color { get; private set; }
	}

	[Serializable]
	public class RestaurantSectionTable : RestaurantSectionObject
	{
		public RestaurantSectionTable(Organization.Sections.ITable table, int x, int y, int z, double angle, int width, int height)
			: base(x, y, z, angle, width, height)
		{
			Table = table;
		}

		public Organization.Sections.ITable Table { get; private set; }
	}

    [Serializable]
    public struct Color
    {
        /// <summary>
        /// Chaining to this() zero-initializes the struct, which lets the constructor call its
        /// auto-property setters. Each channel is a byte, from 0 to 255.
        /// </summary>
        public Color(byte a, byte r, byte g, byte b)
            : this()
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
    }

    [Serializable]
    public struct Font
    {
        /// <summary>
        /// FontFamily may be null, and Size is stored without range checks.
        /// </summary>
        public Font(string fontFamily, float size, FontStyle fontStyle)
            : this()
        {
            FontFamily = fontFamily;
            Size = size;
            FontStyle = fontStyle;
        }

        public string FontFamily { get; private set; }
        public float Size { get; private set; }
        public FontStyle FontStyle { get; private set; }
    }
}
