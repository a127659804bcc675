/*
 * Rewrites a widget-info XML file so that it contains every widget named by WidgetNames.
 * ProcessFile reads InputPath node by node and hands each node to a zIQn writer over a new
 * OutputPath file. Along the way it collects each Button's Type and Id, plus the Text of the next
 * Label. At the closing CommonWidgetInfoFile element, MatchExistingWidgets pairs the collected
 * buttons with the names and CreateMissingWidgets injects XML for those not found. Generate then
 * replaces the input file with the output, so WidgetNames must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RIo5;
using sIQe;

namespace MelsaVan.Integrations {
    internal class WidgetInfoFileUpdater {
        /// <summary>
        /// Raw names of widgets injected by CreateMissingWidgets; nothing here clears it, so a
        /// second Generate on the same instance appends to the first run's names.
        /// </summary>
        private readonly List<String> addedWidgetNames;
        /// <summary>
        /// Source of the eleven widget names; read by GetWidgetNames and CreateMissingWidgets, so
        /// it must be non-null before Generate.
        /// </summary>
        private ayEt.GyEw widgetNames;
        /// <summary>
        /// Matched and injected widgets, keyed by name with double quotes removed but case kept;
        /// replaced wholesale by each Generate.
        /// </summary>
        private Dictionary<String, eIoP> widgets;
        private readonly String outputPath;
        private readonly String inputPath;

      public ayEt.GyEw WidgetNames {
        get { return this.widgetNames; }
        set { this.widgetNames = value; }
      }

      public Dictionary<String, eIoP> Widgets {
        get { return this.widgets; }
        set { this.widgets = value; }
      }

      public String OutputPath {
        get { return this.outputPath; }
      }

      public String InputPath {
        get { return this.inputPath; }
      }

      public IEnumerable<String> AddedWidgetNames {
        get { return this.addedWidgetNames; }
      }

      public WidgetInfoFileUpdater(String inputPath, String outputPath) {
        this.addedWidgetNames = new List<String>(0);
        this.widgets = new Dictionary<String, eIoP>();

        this.inputPath = inputPath;
        this.outputPath = outputPath;
      }

      /// <summary>
      /// Input is deleted only after ProcessFile returns, which closes the output stream first; if
      /// ProcessFile throws, the input stays and OutputPath may hold a partial file.
      /// </summary>
      public void Generate() {
        this.Widgets = this.ProcessFile();
        File.Delete(this.InputPath);
        File.Move(this.OutputPath, this.InputPath);
      }

      /// <summary>
      /// Streams the input to the output while collecting widgets; returns an empty dictionary if
      /// no CommonWidgetInfoFile end element is met, in which case nothing is injected.
      /// </summary>
      private Dictionary<String, eIoP> ProcessFile() {
        var reader = XmlReader.Create(this.InputPath);

        try {
          var str = File.Create(this.OutputPath);
          var output = new Dictionary<String, eIoP>();
          var list = new List<eIoP>();
          var widgetInfoGenerator = new zIQn(str);

          while (reader.Read()) {
            // A Button start element is recorded and then consumed up to its first Label node,
            // whose Text becomes the widget name.
            if (reader.IsStartElement() && reader.LocalName == "Button") {
              var elem = new eIoP {
                Type = reader.GetAttribute("Type"),
                Id = reader.GetAttribute("Id")
              };
              widgetInfoGenerator.TIQD(reader);

              // Every node read while searching is still passed to the writer, so the button's
              // inner content reaches the output; the search does not stop at the Button's own
              // end.
              while (reader.Name != "Label") {
                reader.Read();
                widgetInfoGenerator.TIQD(reader);
              }

              // A Label without Text leaves Name null, and the ToLower calls in
              // MatchExistingWidgets need it non-null.
              elem.Name = reader.GetAttribute("Text");
              widgetInfoGenerator.TIQD(reader);
              list.Add(elem);
            } else if (!reader.IsStartElement() && reader.LocalName == "CommonWidgetInfoFile") {
              // Matching runs at the root's end, when all buttons are known; the injected text
              // goes to the writer before the closing node does, so new widgets land inside the
              // root element.
              output = this.MatchExistingWidgets(list);
              widgetInfoGenerator.OIQk(this.CreateMissingWidgets(output));
              widgetInfoGenerator.TIQD(reader);
            } else {
              widgetInfoGenerator.TIQD(reader);
            }
          }

          // Called once after the last node and before the stream is closed.
          widgetInfoGenerator.DIQR();
          str.Close();
          reader.Close();
          return output;
        }
        finally {
          reader?.Dispose();
        }
      }

      /// <summary>
      /// Finds, for each configured name, a collected button whose Label text matches it, ignoring
      /// case and double quotes. The result is keyed by the configured name with quotes removed, in
      /// its original case, which is the key form CreateMissingWidgets checks.
      /// </summary>
      private Dictionary<String, eIoP> MatchExistingWidgets(List<eIoP> widgetList) {
        // Lookup by lowercased Label text, quotes kept.
        var dictionary1 = eVaz.mVap.QVRl<eIoP, String, eIoP>(widgetList, x => new KeyValuePair<String, eIoP>(x.Name.ToLower(), x), true);
        // Same lookup with quotes removed from the Label text.
        var dictionary2 = eVaz.mVap.QVRl<eIoP, String, eIoP>(widgetList, x => new KeyValuePair<String, eIoP>(x.Name.ToLower().Replace("\"", ""), x), true);
        var dictionary3 = new Dictionary<String, eIoP>();
        
				// Each name is tried three ways, stopping at the first hit: exact lowercase, both
				// sides stripped of quotes, then stripped name against unstripped text. Example:
				// name Ok "Save" lowercases to ok "save", missing from the first lookup, but its
				// stripped form ok save hits a Label reading Ok Save, giving key Ok Save.
				using var enumerator = this.GetWidgetNames().GetEnumerator();

        while (enumerator.MoveNext()) {
          var current = enumerator.Current;
          var key = current.ToLower();
          eIoP eIoP;

          if (dictionary1.TryGetValue(key, out eIoP)) {
            dictionary3[current.Replace("\"", "")] = eIoP;
          } else if (dictionary2.TryGetValue(key.Replace("\"", ""), out eIoP)) {
            dictionary3[current.Replace("\"", "")] = eIoP;
          } else if (dictionary1.TryGetValue(key.Replace("\"", ""), out eIoP)) {
            dictionary3[current.Replace("\"", "")] = eIoP;
          }
        }

        return dictionary3;
      }

      /// <summary>
      /// Yields the eleven names lazily in a fixed order, calling each accessor only when
      /// enumeration reaches it.
      /// </summary>
      private IEnumerable<String> GetWidgetNames() {
        yield return this.WidgetNames.iyEd();
        yield return this.WidgetNames.AyEo();
        yield return this.WidgetNames.ryEv();
        yield return this.WidgetNames.NyE0();
        yield return this.WidgetNames.fyEP();
        yield return this.WidgetNames.NyE8();
        yield return this.WidgetNames.ByEZ();
        yield return this.WidgetNames.WyEC();
        yield return this.WidgetNames.LyEp();
        yield return this.WidgetNames.HyEK();
        yield return this.WidgetNames.DyEk();
      }

      /// <summary>
      /// Mutates the matched dictionary it is given, which ProcessFile returns, so the injected
      /// widgets also appear in Widgets. Ten names are checked in a fixed order that differs from
      /// GetWidgetNames, each writing its own template. Because each new entry is added before the
      /// next check, two names that strip to the same key yield only one element.
      /// </summary>
      private String CreateMissingWidgets(Dictionary<String, eIoP> existing) {
        var stringBuilder = new StringBuilder();
        var str = new zIQn(stringBuilder);
        eIoP eIoP;
        
				// Keys are compared with quotes removed and case kept, matching how
				// MatchExistingWidgets stores them.
				if (!existing.ContainsKey(this.WidgetNames.iyEd().Replace("\"", ""))) {
          // The raw name, quotes included, is recorded.
          this.addedWidgetNames.Add(this.WidgetNames.iyEd());
          eIoP = new eIoP(this.WidgetNames.iyEd(), this.WidgetNames.iyEd().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.iyEd().Replace("\"", ""), eIoP);
          this.WriteNamedButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.AyEo().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.AyEo());
          eIoP = new eIoP(this.WidgetNames.AyEo(), this.WidgetNames.AyEo().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.AyEo().Replace("\"", ""), eIoP);
          this.WriteEmptyButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.ryEv().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.ryEv());
          eIoP = new eIoP(this.WidgetNames.ryEv(), this.WidgetNames.ryEv().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.ryEv().Replace("\"", ""), eIoP);
          this.WriteLongTextButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.NyE0().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.NyE0());
          eIoP = new eIoP(this.WidgetNames.NyE0(), this.WidgetNames.NyE0().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.NyE0().Replace("\"", ""), eIoP);
          this.WriteWideTextButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.HyEK().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.HyEK());
          eIoP = new eIoP(this.WidgetNames.HyEK(), this.WidgetNames.HyEK().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.HyEK().Replace("\"", ""), eIoP);
          this.WriteNoTextButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.DyEk().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.DyEk());
          eIoP = new eIoP(this.WidgetNames.DyEk(), this.WidgetNames.DyEk().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.DyEk().Replace("\"", ""), eIoP);
          this.WriteIconButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.fyEP().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.fyEP());
          eIoP = new eIoP(this.WidgetNames.fyEP(), this.WidgetNames.fyEP().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.fyEP().Replace("\"", ""), eIoP);
          this.WriteNamedLongTextButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.NyE8().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.NyE8());
          eIoP = new eIoP(this.WidgetNames.NyE8(), this.WidgetNames.NyE8().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.NyE8().Replace("\"", ""), eIoP);
          this.WriteNamedNoTextButton(str, eIoP.Name, eIoP.Id);
        }

        if (!existing.ContainsKey(this.WidgetNames.ByEZ().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.ByEZ());
          eIoP = new eIoP(this.WidgetNames.ByEZ(), this.WidgetNames.ByEZ().Replace("\"", ""), "button");
          existing.Add(this.WidgetNames.ByEZ().Replace("\"", ""), eIoP);
          this.WriteNamedWideTextButton(str, eIoP.Name, eIoP.Id);
        }

        // The only entry created with "label" and written as a Label element rather than a Button.
        if (!existing.ContainsKey(this.WidgetNames.WyEC().Replace("\"", ""))) {
          this.addedWidgetNames.Add(this.WidgetNames.WyEC());
          eIoP = new eIoP(this.WidgetNames.WyEC(), this.WidgetNames.WyEC().Replace("\"", ""), "label");
          existing.Add(this.WidgetNames.WyEC().Replace("\"", ""), eIoP);
          this.WriteTableLabel(str, eIoP.Name, eIoP.Id);
        }

        // This name is only recorded, with quotes removed, unlike the others; no entry or element
        // is created for it.
        if (!existing.ContainsKey(this.WidgetNames.LyEp().Replace("\"", "")))
          this.addedWidgetNames.Add(this.WidgetNames.LyEp().Replace("\"", ""));

        // Called before the text is read back, matching the order used on the file writer.
        str.DIQR();
        return stringBuilder.ToString();
      }

      /// <summary>
      /// Writes a Button with the id argument as its Type attribute, the name argument as its Id,
      /// and an empty styled span as content.
      /// </summary>
      private void WriteNamedButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"" + name + "\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\"></Span></Paragraph></Content>\r\n    </Button>");
      }

      /// <summary>
      /// Writes a self-closed Button with an empty Id and no content; the name argument is unused.
      /// </summary>
      private void WriteEmptyButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"\"></Button>");
      }

      /// <summary>
      /// Empty-Id variants ignore name and differ only in the span's text.
      /// </summary>
      private void WriteLongTextButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">Long Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      /// <summary>
      /// Writes the same text as WriteLongTextButton.
      /// </summary>
      private void WriteWideTextButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">Long Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      private void WriteNoTextButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">No Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      private void WriteIconButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">Icon Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      /// <summary>
      /// Named variants fill Id from name, like WriteNamedButton, and add fixed span text.
      /// </summary>
      private void WriteNamedLongTextButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"" + name + "\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">Long Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      private void WriteNamedNoTextButton(zIQn writer, String name, String id) {
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"" + name + "\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">No Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      private void WriteNamedWideTextButton(zIQn writer, String name, String id) {
        // Writes the same span text as WriteNamedLongTextButton.
        writer.OIQk("    <Button Type=\"" + id + "\" Id=\"" + name + "\">\r\n      <Content><Paragraph><Span Style=\"font-style:normal;font-weight:normal;font-size:13px;\">Long Text Button</Span></Paragraph></Content>\r\n    </Button>");
      }

      private void WriteTableLabel(zIQn writer, String name, String id) {
        // Writes a Label holding a one-column, two-row table whose single declared cell contains
        // an empty span.
        writer.OIQk("    <Label Type=\"" + id + "\" Id=\"" + name + "\">\r\n      <Table Type=\"regularSingle\" ColumnCount=\"1\" RowCount=\"2\" FirstDCRowIndex=\"0\" FirstDCColumnIndex=\"0\">\r\n        <ColumnStyles>\r\n          <ColumnStyle Width=\"82\" />\r\n        </ColumnStyles>\r\n        <RowStyles>\r\n          <RowStyle Height=\"17\" />\r\n          <RowStyle Height=\"17\" />\r\n        </RowStyles>\r\n        <Cell ColumnIndex=\"0\" RowIndex=\"0\" VerticalAlignment=\"top\" ColumnSpan=\"1\" RowSpan=\"1\">\r\n          <Cell.Style>\r\n            <TextStyle TextAlignment=\"left\" FontSize=\"13px\" VerticalAlignment=\"top\" />\r\n          </Cell.Style>\r\n          <Paragraph>\r\n            <Span Sid=\"blank\" Style=\"text-decoration:none;font-style:normal;font-weight:normal;\"></Span>\r\n          </Paragraph>\r\n        </Cell>\r\n      </Table>\r\n    </Label>");
      }
    }
}
