/*
 * Extension methods for PowerPoint interop shapes that climb a shape's Parent chain to its slide,
 * either to report the slide number or to make the active window show that slide. They also select
 * a shape after showing its slide, or render it to a bitmap image. Parents that are neither a
 * slide nor a slide range are treated as shapes and walked recursively. COM objects fetched while
 * navigating are released through ComHelper.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using DormeRia.PowerBI.Addins.Helpers;
using Microsoft.Office.Interop.PowerPoint;

namespace DormeRia.PowerBI.Addins.AddInBase.Extensions
{
    public static class ExtensionsPowerPoint
    {
        /// <summary>
        /// Find the slide index of the shape
        /// </summary>
        /// <param name="shape">shape to find slide</param>
        public static int GetSlideNumber(this Shape shape)
        {
            if (shape == null) { throw new ArgumentNullException("shape"); }

            // Shape can be a Shape or a ShapeRange
            // Shape -> Slide, Layout, Design
            dynamic shapeParent = shape.Parent;
            if (shapeParent == null)
            {
                // A shape with no parent has no slide, reported as -1.
                return -1;
            }
            else if (shapeParent is Slide)
            {
                return ((Slide)shapeParent).SlideNumber;
            }
            else if (shapeParent is SlideRange)
            {
                return ((SlideRange) shapeParent).SlideNumber;
            }
            {
                // Any other parent is cast to Shape, and the walk continues one level up.
                return GetSlideNumber((Shape)shapeParent);
            }
        }

        /// <summary>
        /// Focus on the slide of the shape
        /// </summary>
        /// <param name="shape">shape to find slide</param>
        public static void SelectSlide(this Shape shape)
        {
            if (shape == null) { throw new ArgumentNullException("shape"); }

            var powerpoint = (Application)shape.Application;

            // Shape can be a Shape or a ShapeRange
            // Shape -> Slide, Layout, Design
            dynamic shapeParent = shape.Parent;
            if (shapeParent == null)
            {
                return;
            }
            else if (shapeParent is Slide)
            {
                var currentSlide = shapeParent as Slide;

                var window = powerpoint.ActiveWindow;
                var view = window.View;

                // GotoSlide takes the slide's position, so SlideIndex is used here, while
                // GetSlideNumber reports SlideNumber.
                view.GotoSlide(currentSlide.SlideIndex);

                // The view, window and slide obtained in this branch are released once navigation
                // is done.
                ComHelper.ReleaseComObject(view);
                ComHelper.ReleaseComObject(window);
                ComHelper.ReleaseComObject(currentSlide);

                currentSlide = null;
            }
            else if (shapeParent is SlideRange)
            {
                var currentSlide = shapeParent as SlideRange;

                var window = powerpoint.ActiveWindow;
                var view = window.View;

                view.GotoSlide(currentSlide.SlideIndex);

                ComHelper.ReleaseComObject(view);
                ComHelper.ReleaseComObject(window);

                ComHelper.ReleaseComObject(currentSlide);
                currentSlide = null;
            }
            else if (shapeParent is Shape)
            {
                Shape slideParentShape = (Shape)shapeParent;

                SelectSlide(slideParentShape);

                ComHelper.ReleaseComObject(slideParentShape);
            }
        }

        /// <summary>
        /// Select the shape and focus on the slide
        /// </summary>
        /// <param name="shape"></param>
        public static void SelectShape(this Shape shape)
        {
            if (shape == null) { throw new ArgumentNullException("shape"); }

            // The slide is shown first so the shape is on screen when Select replaces the current
            // selection with it.
            shape.SelectSlide();

            shape.Select(Microsoft.Office.Core.MsoTriState.msoTrue);
        }

        public static Image GetShapeImage(this Shape shape, int width, int height)
        {
            if (shape == null) { throw new ArgumentNullException("shape"); }

            using (var temp = new TempFile())
            {
                // Exports a BMP at the given width and height, sized relative to the slide, into a
                // temporary path.
                shape.Export(temp.TempFilePath, PpShapeFormat.ppShapeFormatBMP, width, height, PpExportMode.ppRelativeToSlide);

                // The image is read inside the using block, before the TempFile is disposed.
                return SmartPaste.ReadImageFromFile(temp.TempFilePath);
            }
        }
    }
}
