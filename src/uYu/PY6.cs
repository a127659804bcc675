/*
 * Rewrites a slide XML file in place. A first pass over the source records the highest shape id
 * and captures the template element that follows an insertion token. A second pass streams the
 * source into a new file: nodes before the token are copied as they are, the token is dropped, and
 * a fixed wrapper holding the captured template is written in its place. A transformer configured
 * from this object's values is then run at that point, and the remaining nodes are copied with a
 * marker fragment added inside template elements. The new file then replaces the source, and the
 * transformer's results are exposed through the getters.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using dYG;
using DYJ;
using FY1;
using Ji1;
using LYY;
using tYD;
using YDg;

namespace uYu
{
    public class PY6
    {
        /// <summary>
        /// Result of Generate. It starts as OK (zero) and only changes to DidNotFindInsertionId
        /// when the copy pass finds no token.
        /// </summary>
        public enum DocumentPartStatus
        {
            OK = 0,
            DidNotFindInsertionId = 1,
        }

        /// <summary>
        /// Second token accepted by IsInsertionToken. It is derived once from the same built-in
        /// string that IsInsertionToken also compares against directly.
        /// </summary>
        private static readonly string defaultToken = DfF.nf1.i2JE(fraD.xraI.qESJ(270086));

        private string sourcePath;

        /// <summary>
        /// Combined result flags; see s2WS for how repeated values are merged.
        /// </summary>
        private bYo slideInfo;

        private readonly string insertionToken;

        /// <summary>
        /// Minus one until ScanSource replaces it with one more than the largest shape id found, or
        /// zero if none were found; it is then passed to the transformer.
        /// </summary>
        private int nextShapeId;

        private List<eYi> placeholders;

        /// <summary>
        /// Serialized template element captured by ReadTemplate during ScanSource. D2WO writes it
        /// verbatim, so it is null if no template followed the token.
        /// </summary>
        private string templateXml;

        /// <summary>
        /// Created once in the constructor. ReadSlideSize and ReadLayoutAttributes update it during
        /// ScanSource, before it is handed to the transformer.
        /// </summary>
        private readonly bYq configuration;

        private readonly string outputPath;

        private sic settings;

        private IEnumerable<yYI> mappings;

        private int parentId;

        private string parentName;

        private string placeholderText;

        private ODS options;

        private Dictionary<string, MYc> shapeMap;

        private DocumentPartStatus status;

        /// <summary>
        /// Only records the paths and the token; no file is touched until Generate.
        /// </summary>
        public PY6(string slidePath, string outputFile, string token)
        {
            nextShapeId = -1;
            configuration = new bYq();
            h2Wc(slidePath);
            outputPath = outputFile;
            insertionToken = token;
        }

        public bYq L2Wq()
        {
            return configuration;
        }

        /// <summary>
        /// The path of the slide XML before transformation
        /// </summary>
        public void h2Wc(string value)
        {
            sourcePath = value;
        }

        public string O2Wn()
        {
            return g2WE();
        }

        public string g2WE()
        {
            return outputPath;
        }

        public void z2Wu(sic value)
        {
            settings = value;
        }

        public sic L2W1()
        {
            return settings;
        }

        /// <summary>
        /// This is set during execution of <see cref="Generate"/>
        /// </summary>
        public IEnumerable<yYI> f2WR()
        {
            return mappings;
        }

        /// <summary>
        /// The first value is stored; later values are merged into it.
        /// </summary>
        public void s2WS(bYo value)
        {
            // Each setter receives the OR of the incoming and stored flags, so a flag that was
            // once true stays true. For example, stored false merged with incoming true gives
            // true. The stored object is updated rather than replaced.
            if (slideInfo != null)
            {
                slideInfo.M2Pu(value.p2P1() || slideInfo.p2P1());
                slideInfo.p2PS(value.s2PF() || slideInfo.s2PF());
                slideInfo.K2Pi(value.S2PR() || slideInfo.S2PR());
                slideInfo.h2PJ(value.l2Py() || slideInfo.l2Py());
                slideInfo.l2Ps(value.z2P6() || slideInfo.z2P6());
            }
            else
            {
                slideInfo = value;
            }
        }

        /// <summary>
        /// This is set during execution of <see cref="Generate"/>
        /// </summary>
        public bYo y2WF()
        {
            return slideInfo;
        }

        public void u2WJ(int value)
        {
            parentId = value;
        }

        public int g2Wy()
        {
            return parentId;
        }

        public void z2Wk(string value)
        {
            parentName = value;
        }

        public string q2Wd()
        {
            return parentName;
        }

        public void i2Ws(string value)
        {
            placeholderText = value;
        }

        public string Y2W6()
        {
            return placeholderText;
        }

        public void f2Wm(ODS value)
        {
            options = value;
        }

        public ODS h2W9()
        {
            return options;
        }

        public void c2WL(Dictionary<string, MYc> value)
        {
            shapeMap = value;
        }

        public Dictionary<string, MYc> o2WQ()
        {
            return shapeMap;
        }

        public IEnumerable<eYi> z2Wo()
        {
            return placeholders;
        }

        /// <summary>
        /// Defines the <see cref="DocumentPartStatus"/> which is set after
        /// <see cref="Generate"/> has finished execution
        /// </summary>
        public DocumentPartStatus T2Wf()
        {
            return status;
        }

        /// <summary>
        /// Transforms the slide XML and replaces the source file with the result.
        /// </summary>
        public void Generate()
        {
            // Must run first: it sets nextShapeId, fills the configuration and captures
            // templateXml, and the copy pass and ConfigureTransformer all read these.
            ScanSource();
            // The source is read again while the result is written to the output path, so the two
            // paths must name different files.
            using (var reader = XmlReader.Create(sourcePath))
            using (Stream output = File.Create(g2WE()))
            using (var op = new bYO.iY7(output))
            using (var aq = new XYd.xY3(op))
            {
                // The transformer only runs when the token was found, between the copy of the head
                // and the copy of the remainder.
                if (CopyToInsertionPoint(op, reader))
                {
                    ConfigureTransformer(aq);
                    aq.G2wU();
                    aq.R2wQ();
                    CollectResults(aq);
                }
                else
                {
                    status = DocumentPartStatus.DidNotFindInsertionId;
                }
                // Runs in both cases. On a miss, CopyToInsertionPoint has already read the source
                // to its end.
                CopyRemainder(op, reader);
                op.N2Dq();
            }

            // Done after the using block so that every handle on both files is closed. The output
            // path no longer exists afterwards, because the result is moved onto the source path.
            File.Delete(sourcePath);
            File.Move(g2WE(), sourcePath);
        }

        private void CollectResults(XYd.xY3 traD)
        {
            // Merges the slide info rather than overwriting it, and takes the placeholders into a
            // new list for z2Wo.
            s2WS(traD.x2MV());
            mappings = traD.w2Ma();
            placeholders = new List<eYi>(traD.j2a2());
        }

        private void ConfigureTransformer(XYd.xY3 op)
        {
            // Every value comes from this object's getters, so setters such as z2Wu or c2WL must
            // be called before Generate to take effect.
            op.z2aq(L2Wq());
            op.T2MB(q2Wd());
            op.U2Mw(L2W1());
            op.u2aG(g2Wy());
            op.E2M0(Y2W6());
            op.l2Mp(nextShapeId);
            op.W2Mt(h2W9());
            op.x2aj(o2WQ());
        }

        /// <summary>
        /// Reads the template shape when the reader is positioned on its start element.
        /// </summary>
        private bool TryReadTemplate(XmlReader op2)
        {
            // IsStartElement may move the reader on to the next content node before the name is
            // compared.
            if (op2.IsStartElement() && op2.LocalName == fraD.xraI.qESJ(269840))
            {
                ReadTemplate(op2);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the template shape and reads the slide size and layout values from it.
        /// </summary>
        private void ReadTemplate(XmlReader op2)
        {
            var builder = new StringBuilder();
            using (var op = new bYO.iY7(builder))
            {
                // Writes the current start element, then copies each following node. The loop ends
                // once a node with the template's own local name appears again, normally its end
                // tag, and that node is copied too.
                op.A2D2(op2);
                do
                {
                    op2.Read();
                    op.A2D2(op2);
                    var name = op2.LocalName;
                    // Slide size and layout values are read from attributes of matching elements
                    // anywhere inside the template.
                    if (name == fraD.xraI.qESJ(269856))
                    {
                        ReadSlideSize(op2);
                    }
                    else if (name == fraD.xraI.qESJ(269868))
                    {
                        ReadLayoutAttributes(op2);
                    }
                }
                while (op2.LocalName != fraD.xraI.qESJ(269840));

                op.N2Dq();
                templateXml = builder.ToString();
            }
        }

        private void ReadLayoutAttributes(XmlReader op2)
        {
            var config = L2Wq();
            // A missing attribute falls back to the current configuration value, so that value
            // round-trips unchanged: if the attribute is absent and the value is 5, "5" is parsed
            // back to 5. A present but non-numeric attribute makes int.Parse throw.
            var value = op2.GetAttribute(fraD.xraI.qESJ(269882)) ?? config.V2wY().ToString();
            config.y2wn(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269896)) ?? config.M2w7().ToString();
            config.o2wG(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269914)) ?? config.N2wI().ToString();
            config.j2wE(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269934)) ?? config.u2w2().ToString();
            config.g2wg(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269950)) ?? config.q2w3().ToString();
            config.C2wF(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269970)) ?? config.y2wl().ToString();
            config.j2wR(int.Parse(value));
            value = op2.GetAttribute(fraD.xraI.qESJ(269990)) ?? config.Header.ToString();
            config.Header = int.Parse(value);
        }

        private void ReadSlideSize(XmlReader op1)
        {
            var config = L2Wq();
            var width = op1.GetAttribute(fraD.xraI.qESJ(270010)) ?? config.Width.ToString();
            config.Width = int.Parse(width);
            var height = op1.GetAttribute(fraD.xraI.qESJ(270020)) ?? config.Height.ToString();
            config.Height = int.Parse(height);
            // Landscape is only ever set to true here and never reset, so once a matching
            // orientation is seen it stays set.
            var orientation = op1.GetAttribute(fraD.xraI.qESJ(270030));
            if (orientation != null && orientation == fraD.xraI.qESJ(270050))
            {
                config.Landscape = true;
            }
        }

        /// <summary>
        /// Used to determine the highest local id for shapes and to read
        /// the template shape that follows the insertion token
        /// </summary>
        private void ScanSource()
        {
            // Collects the id of every element with the shape-id name that has attributes, across
            // the whole file and not only after the token.
            var muWg = new List<int>();

            using (var s = XmlReader.Create(sourcePath))
            {
                var idFound = false;
                var containsId = false;
                while (s.Read())
                {
                    if (s.HasValue)
                    {
                        if (IsInsertionToken(s.Value))
                        {
                            containsId = true;
                        }
                    }

                    if (s.LocalName.Equals(fraD.xraI.qESJ(270072))
                        && s.HasAttributes)
                    {
                        // Such an element must carry this attribute with an integer value.
                        // Otherwise int.Parse throws, and Generate stops before any output file is
                        // created.
                        muWg.Add(int.Parse(s.GetAttribute(fraD.xraI.qESJ(53298))));
                    }

                    // Template lookup starts only after a token text has been seen and stops after
                    // the first template is read. ReadTemplate advances this same reader past the
                    // template.
                    if (!containsId)
                    {
                        continue;
                    }
                    if (!idFound)
                    {
                        idFound = TryReadTemplate(s);
                    }
                }
            }

            nextShapeId = NextId(muWg);
        }

        private static int NextId(IEnumerable<int> muWg)
        {
            var muWa = new List<int>(muWg);
            // Sorting and taking the last element yields the maximum: ids 3, 7 and 5 give 8, and
            // an empty list gives 0.
            muWa.Sort();
            if (muWa.Count > 0)
            {
                return muWa[muWa.Count - 1] + 1;
            }
            return 0;
        }

        /// <summary>
        /// Copies the slide up to the insertion token.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the insertion token was found. Otherwise,
        /// <see langword="false"/>.
        /// </returns>
        private bool CopyToInsertionPoint(bYO.iY7 op, XmlReader op1)
        {
            while (op1.Read())
            {
                // The token node itself is never written; only the nodes before it are copied.
                if (op1.HasValue && IsInsertionToken(op1.Value))
                {
                    // Skips the token, copies any following non-element nodes, then writes the
                    // wrapper with the template. The reader is left on a node that has not yet
                    // been written, and CopyRemainder writes that node first.
                    op1.Read();
                    CopyUntilElement(op, op1);
                    D2WO(op);
                    op.N2Dq();
                    return true;
                }
                op.A2D2(op1);
            }
            op.N2Dq();
            return false;
        }

        private bool IsInsertionToken(string zHfZ)
        {
            return zHfZ == fraD.xraI.qESJ(270086) || zHfZ == defaultToken || zHfZ == insertionToken;
        }

        private static void CopyUntilElement(bYO.iY7 op, XmlReader op1)
        {
            // Stops at the first start element, or at any node with the stop name, leaving that
            // node unwritten.
            while (!op1.IsStartElement() && op1.LocalName != fraD.xraI.qESJ(270124))
            {
                op.A2D2(op1);
                op1.Read();
            }
        }

        public void D2WO(bYO.iY7 op)
        {
            // Emits a fixed fragment around templateXml, so it depends on ScanSource having
            // captured the template first.
            op.n2VC(fraD.xraI.qESJ(270136));
            op.n2VC(fraD.xraI.qESJ(270142));
            op.c2DG(templateXml);
            op.n2VC(fraD.xraI.qESJ(214688));
            op.k2Dj(fraD.xraI.qESJ(270152), fraD.xraI.qESJ(270162));
            op.w2D7();
            op.w2D7();
            op.w2D7();
            op.w2D7();
        }

        private void CopyRemainder(bYO.iY7 op, XmlReader op1)
        {
            // closed starts true, so markers are written as soon as a template element is entered,
            // until the tracked element opens.
            var closed = true;
            // The node where CopyToInsertionPoint stopped is written here before the loop reads
            // on.
            var inShape = op1.LocalName == fraD.xraI.qESJ(269840);
            op.A2D2(op1);
            while (op1.Read())
            {
                WriteMarker(op, op1, ref closed, ref inShape);
                op.A2D2(op1);
            }
        }

        private static void WriteMarker(bYO.iY7 op, XmlReader op1, ref bool closed, ref bool inShape)
        {
            // The flags are updated from the current node before the check, so a template start
            // tag gets a marker ahead of it and its end tag does not.
            if (op1.LocalName == fraD.xraI.qESJ(269840))
            {
                inShape = op1.IsStartElement();
            }
            if (op1.LocalName == fraD.xraI.qESJ(270136))
            {
                closed = !op1.IsStartElement();
            }
            // Writes the marker ahead of each node read while inside a template element and
            // outside the tracked element.
            if (inShape & closed)
            {
                op.n2VC(fraD.xraI.qESJ(214688));
                op.k2Dj(fraD.xraI.qESJ(270152), fraD.xraI.qESJ(270162));
                op.w2D7();
            }
        }
    }
}
