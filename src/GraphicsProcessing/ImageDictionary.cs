/*
 * Holds two lookups keyed by string names: one maps a name to a Rectangle, the other to a Color
 * array. Both start empty and can be replaced wholesale through their setters.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace GameStateManagement.GraphicsProcessing
{
     public class ImageDictionary
    {
        Dictionary<String, Rectangle> imageRectangle;
        Dictionary<String, Color[]> imageColorArray;

        public Dictionary<String, Color[]> ImageColorArray
        {
            get { return imageColorArray; }
            set { imageColorArray = value; }
        }

        public Dictionary<String, Rectangle> ImageRectangle
        {
            get { return imageRectangle; }
            set { imageRectangle = value; }
        }

        public ImageDictionary()
        {
            imageRectangle = new Dictionary<String, Rectangle>();
            imageColorArray = new Dictionary<String, Color[]>();
        }

    }
}
