/*
 * A plain settings holder with a description, an auto-close flag and an output path. Values are
 * stored exactly as given, with no checks, so null is kept.
 */
using System;

namespace zrh0
{
    public class VrhQ : RrhP.Nrh4
    {
        private string description;
        private bool autoClose;
        private string outputPath;

        public String Description
        {
            get => description; set => description = value;
        }

        public bool AutoClose
        {
            get => autoClose;
            set => autoClose = value;
        }

        public string OutputPath { 
            get => outputPath; 
            set => outputPath = value; 
        }
    }
}
