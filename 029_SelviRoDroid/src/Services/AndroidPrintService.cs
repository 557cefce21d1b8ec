/*
 * Prints a single image through AndroidX PrintHelper on the current activity, scaled to fit the
 * page; PDF printing throws NotSupportedException.
 */
using System;
using System.IO;
using SelviRo.Core.Services;
using Android.App;
using AndroidX.Print;
using Android.Content;
using Android.Graphics;
using Plugin.CurrentActivity;

namespace SelviRo.Droid.Services
{
    public class AndroidPrintService : IPrintService
    {
        public bool PrintImage(Stream img)
        {
            var thePrinter = new PrintHelper(CrossCurrentActivity.Current.Activity as Context)
            {
                ScaleMode = PrintHelper.ScaleModeFit
            };

           var jsonPic  = BitmapFactory.DecodeStream(img);

            // The first argument is the print job name, and true is returned once the job has been
            // handed off.
            thePrinter.PrintBitmap("PrintSampleImg.jpg", jsonPic);
            return true;
        }

        public bool PrintPdfFile(Stream file)
        {
            throw new NotSupportedException();
        }

    }
}
