/*
 * Reads the CxF palette file given as the only argument and prints each palette's name and sample
 * count. For each sample it prints the name, the calibration standard, and either the first five
 * reflectances or the Lab values. The file is read as CxF3 first and is read again as CxF2 only
 * when that returns no palette. Both builders share one ApplicationInformation. Prompt answers
 * every calibration standard question without asking anyone.
 */
using System;
using System.Linq;
using AlraLio.ColorEnumerations;
using AlraLio.Utility;
using AlraLio.Utility.Application;
using AlraLio.Utility.CxF2;
using AlraLio.Utility.CxF3;

namespace CxfExample
{
    /// <summary>
    /// Prints the samples of the CxF palette file named on the command line: read as CxF3, and as
    /// CxF2 when that finds no palette.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Takes every colour of unknown calibration standard as a reference standard.
        /// </summary>
        private class Prompt : IPromptForUnknownCalStandard
        {
            public void Initialize()
            {
            }

            public ECalSpaceType PromptForColor(string colorName)
            {
                return ECalSpaceType.ReferenceCalSpace;
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: CxfExample.exe <palette.cxf>");
                // Exit code 2 marks wrong usage, which keeps it apart from 1, the code for no
                // palette found.
                return 2;
            }
            var applicationInformation = new ApplicationInformation(typeof(Program));
            CxfPalette[] palettes = new Cxf3PaletteBuilder(applicationInformation, new Prompt()).Read(args[0], "CxF3");
            if (palettes.Length == 0)
            {
                palettes = new CxfPaletteBuilder(applicationInformation, new Prompt()).Read(args[0], "CxF2");
            }
            foreach (CxfPalette palette in palettes)
            {
                Console.WriteLine("Palette {0}: {1} samples", palette.PaletteName, palette.Samples.Length);
                foreach (var sample in palette.Samples)
                {
                    string values = sample.HasReflValues
                        ? "reflectances " + string.Join(" ", sample.ReflValues.Take(5).Select(v => v.ToString("0.00"))) + " ..."
                        : string.Format("Lab {0:0.00} {1:0.00} {2:0.00}", sample.LabL, sample.LabA, sample.LabB);
                    Console.WriteLine("  {0} [{1}]: {2}", sample.SampleName, sample.CalSpaceType, values);
                }
            }
            // A palette with no samples still counts as found and gives 0; only an empty result
            // from both readers gives 1.
            return palettes.Length > 0 ? 0 : 1;
        }
    }
}
