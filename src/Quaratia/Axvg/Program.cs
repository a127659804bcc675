/*
 * Console utilities that build or edit prototype project files through the document model.
 * LoadFile opens an existing file read-write and calls MultipleControlPoints on the first object
 * of its first "Page". The two generators start an empty project, reset it to the standard
 * template and rename the sitemap. They then fill the first "Page", either by converting
 * intermediate-format text or by placing shapes, an image, a dynamic panel and a layer. Both
 * generators save the page inside its using block, then the sitemap, then SaveAs the project into
 * the user's Documents folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.IO;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using BmV;
using CxA6;
using gxqi;
using Gx7D;
using gzw;
using hxuX;
using IntermediateFormat;
using qoX;
using QxQ9;
using T2Q;
using VxDz;
using vxqL = global::Geometry.Vector2D;
using xt01;
using x2q;
using Y2a;
using z4Iv;
using nxAg;
using XYN;
using KST4;

namespace Quaratia.Axvg
{
    class Program
    {
        static void LoadFile(string fileName)
        {
            var p = new Project();

            // The message returned through msg is not examined.
            p.Load(fileName, out var msg,true,AccessMode.ReadWrite);

            // First throws InvalidOperationException when no sitemap entry has Type "Page".
            var page = p.Sitemap.GetAllPages().First(x=> x.Type == "Page");

            using (var pg = p.LoadPage(page.PackageId,page.Id))
            {
                ((VectorShape)pg.Diagram.DiagramObjects[0]).MultipleControlPoints(0);
            }
        }


        static void GenerateFileFromIntermediateFormat(string path)
        {
            var text = File.ReadAllText(path);

            var project = new Project();
            // Load with no arguments gives a blank project, which the template call then replaces.
            project.Load();

            project.ReplaceContentsWithTemplate(DesignDocumentType.Standard);

            // Despite its name, dir holds a full file path ending in "Generated.rp", used only by
            // SaveAs.
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Generated.rp");

            project.Sitemap.Name = "New Prototype";

            var container = project.Sitemap.GetAllPages().First(p => p.Type == "Page");

            using (var page = project.LoadPage(container))
            {
                IntermediateFormat.Convert(text, page);
                // The page is saved while still loaded, before the using block disposes it.
                project.SavePage(page);
            }

            project.SavePage(project.Sitemap);
            project.SaveAs(dir);
        }

        static void GenerateFile()
        {
            var project = new Project();
            project.Load();

            project.ReplaceContentsWithTemplate(DesignDocumentType.Standard);

            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Generated2.rp");

            project.Sitemap.Name = "Generated";

            var container = project.Sitemap.GetAllPages().First(p => p.Type == "Page");

            using (var page = project.LoadPage(container))
            {
                var vs1 = new VectorShape(page, Shape.Rectangle);
                // Every object here gets j0hZ with a Rectangle and true before it is added to a
                // diagram.
                vs1.j0hZ(new Rectangle(100, 100, 300, 50), true);
                page.Diagram.DiagramObjects.Add(vs1);

                var vs2 = new VectorShape(page, Shape.Rectangle);
                vs2.CornerRadius = 20;
                vs2.j0hZ(new Rectangle(100, 400, 400, 400), true);
                // The two stops run from gray 100,100,100 at position 0 to 200,200,200 at position
                // 1. Angle 1.5 * Math.PI is 270 degrees in radians.
                var fillVal = new RoundedLinearGradientFill(new[]
                {
                    new GradientStop(0, Color.FromArgb(100, 100, 100)),
                    new GradientStop(1, Color.FromArgb(200, 200, 200))
                }) { Center = Vector2.Half, Angle = 1.5 * Math.PI};
                vs2.Fill = fillVal;
                page.Diagram.DiagramObjects.Add(vs2);

                var vs3 = new VectorShape(page, Shape.Vector);
                // The array holds one list of three control points: (0.5,0), (1,1) and (0,1).
                vs3.SetVectorPoints(new List<ControlPoint>[]{new List<ControlPoint>
                    {
                        new(new Vector2(0.5, 0), true),
                        new(new Vector2(1, 1), true),
                        new(new Vector2(0, 1), true)
                    }} );
                vs3.j0hZ(new Rectangle(100, 450, 300, 300), true);
                page.Diagram.DiagramObjects.Add(vs3);

                var vs4 = new VectorShape(page, Shape.Rectangle);

                vs4.Fill = new ColorFill(Color.GreenYellow);
                vs4.BorderWidth = -1;
                vs4.AutoFitHeight = true;

                // Each CharacterStyle is a text run. Both paragraphs share the same outer runs and
                // differ only in the middle one: weight 700 in the first, italic in the second.
                var normalStyle = new CharacterStyle("This is a sample ");
                normalStyle.Weight = 700;

                var italicStyle = new CharacterStyle("italic text");
                italicStyle.Style = AxFontStyle.Italic;

                vs4.AttributedString = new AttributedString(new[]
                {
                    new Paragraph(new[]
                        {
                            new CharacterStyle("That draws in the "),
                            normalStyle,
                            new CharacterStyle("console")
                        }),
                    new Paragraph(new[]
                        {
                            new CharacterStyle("That draws in the "),
                            italicStyle,
                            new CharacterStyle("console")
                        }),
                });



                vs4.j0hZ(new Rectangle(300, 450, 300, 300), true);

                page.Diagram.DiagramObjects.Add(vs4);

                var imgb = new ImageBox(page);
                // The image is downloaded synchronously each time this line runs, so a network
                // failure aborts generation.
                imgb.Image = new RpImage(GetSampleImage(), "", null, true);
                imgb.j0hZ(new Rectangle(400,100,300,300), true);
                imgb.FitToImage = true;
                page.Diagram.DiagramObjects.Add(imgb);


                // create app dynamic panel

                var pnl = new DynamicPanel(page);
                pnl.j0hZ(new Rectangle(100, 500, 500, 500), true);

                // Panel state 0 acts as an owner, like a page: objects built with d go into
                // d.Diagram, not the page's diagram.
                var d = pnl.GetPanelState(0);

                var vs5 = new VectorShape(d, Shape.Rectangle);
                vs5.j0hZ(new Rectangle(50, 50, 200, 200), true);
                d.Diagram.DiagramObjects.Add(vs5);

                page.Diagram.DiagramObjects.Add(pnl);

                // create layer

                var localVsFixed = new VectorShape(d, Shape.Rectangle);
                localVsFixed.j0hZ(new Rectangle(50, 850, 200, 200), true);

                var localVsFixed2 = new VectorShape(d, Shape.Rectangle);
                localVsFixed2.j0hZ(new Rectangle(250, 850, 200, 200), true);

                d.Diagram.DiagramObjects.AddRange(new[] {localVsFixed,localVsFixed2});

                var lr2 = new Layer(page);

                lr2.Add(new[] { localVsFixed, localVsFixed2 });

                page.Diagram.DiagramObjects.Add(lr2);


                project.SavePage(page);
            }

            // The sitemap is saved separately so its new Name is stored before SaveAs writes the
            // project.
            project.SavePage(project.Sitemap);

            project.SaveAs(dir);
        }

        static MemoryStream GetSampleImage()
        {
            // The using declaration disposes the WebClient when the method returns. DownloadData
            // throws WebException on failure. The caller receives the MemoryStream over the
            // downloaded bytes.
            using var wc = new System.Net.WebClient();

            return new MemoryStream(wc.DownloadData("https://dummyimage.com/800x800/000/fff"));
        }
    }
}
