using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace gM2
{
    public abstract partial class bM9
    {
        // The four toggles below take an explicit object list over ids; when neither yields
        // anything they fall back to the propagating objects of the editing context.

        public static void JyBd(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            IEnumerable<YJv.oJ2> items = objects ?? ResolveObjects(ids);
            if (!Wgh.zgc.PTqx<YJv.oJ2>(items))
            {
                items = Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), o => o is IPropagates);
            }
            ApplyValue<bool, YJv.oJ2>(items, value, o => o.Disabled, (o, v) => o.Disabled = v);
        }

        public static void DyBH(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            IEnumerable<YJv.oJ2> items = objects ?? ResolveObjects(ids);
            if (!Wgh.zgc.PTqx<YJv.oJ2>(items))
            {
                items = Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), o => o is IPropagates);
            }
            ApplyValue<bool, YJv.oJ2>(items, value, o => o.Selected, (o, v) => o.Selected = v);
        }

        public static void NyB2(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            IEnumerable<YJv.oJ2> items = objects ?? ResolveObjects(ids);
            if (!Wgh.zgc.PTqx<YJv.oJ2>(items))
            {
                items = Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), o => o is IPropagates);
            }
            ApplyValue<bool, YJv.oJ2>(items, value, o => o.Error, (o, v) => o.Error = v);
        }

        public static void GyBN(ICollection<string> ids, bool value, IEnumerable<YJv.oJ2> objects = null)
        {
            IEnumerable<YJv.oJ2> items = objects ?? ResolveObjects(ids);
            if (!Wgh.zgc.PTqx<YJv.oJ2>(items))
            {
                items = Wgh.zgc.bTuF<YJv.oJ2>(GetContextObjects(), o => o is IPropagates);
            }
            // The casts need IPropagates, which the fallback filter checks but an explicit list
            // does not.
            ApplyValue<bool, YJv.oJ2>(items, value, o => ((IPropagates)o).Propagate, (o, v) => ((IPropagates)o).Propagate = v);
        }

        public static void OyBY(ICollection<string> ids, object groupName, IEnumerable<YJv.oJ2> objects = null)
        {
            string name = (string)groupName;
            IEnumerable<YJv.oJ2> items = objects ?? ResolveObjects(ids);
            if (!Wgh.zgc.PTqx<YJv.oJ2>(items))
            {
                // Unlike the toggles, this fallback takes the context objects unfiltered.
                items = GetContextObjects();
            }
            // Nothing is written unless some item is in another group than the new name.
            if (Wgh.zgc.WTqi<YJv.oJ2>(items, o => o.SelectedStyleGroup != name))
            {
                ApplyValue<string, YJv.oJ2>(items, name, o => o.SelectedStyleGroup, (o, v) => o.SelectedStyleGroup = v);
            }
        }

        /// <summary>
        /// Puts the radio buttons of the given type names in the named radio group; nothing is
        /// written unless some button is in another group (twin: build B's rQF.lOnU).
        /// </summary>
        public static void PyWx(ICollection<string> ids, object groupName)
        {
            string name = (string)groupName;
            List<RadioButton> buttons = Wgh.zgc.ITqD<RadioButton>(LJz.DiagramObjectExtensions.OfTypeName<RadioButton>(GetAllObjects(true), ids));
            if (Wgh.zgc.WTqi<RadioButton>(buttons, b => b.RadioGroup != name))
            {
                ApplyValue<string, RadioButton>(buttons, name, b => b.RadioGroup, (b, v) => b.RadioGroup = v);
            }
        }

        /// <summary>
        /// The sorted, distinct radio group names (true) or selection group names (false) on the
        /// page, taken from the innermost repeater that isolates that kind of group, else the
        /// whole page. Masters are looked into unless broken or isolating; empty names are
        /// dropped (twin: build B's rQF.KOIO).
        /// </summary>
        public static IEnumerable<string> oyBS(bool radioGroups)
        {
            SortedSet<string> names = new SortedSet<string>();
            if (radioGroups)
            {
                AddGroupNames(names, vFm.MFw.SelectLastRepeater(Editor.Diagram, i => i.IsolateRadioGroups).DiagramObjects, o => o is RadioButton button ? button.RadioGroup : "", i => i.IsolateRadioGroups);
            }
            else
            {
                AddGroupNames(names, vFm.MFw.SelectLastRepeater(Editor.Diagram, i => i.IsolateSelectionGroups).DiagramObjects, o => o.SelectedStyleGroup, i => i.IsolateSelectionGroups);
            }
            names.Remove(string.Empty);
            return names;
        }

        private static void AddGroupNames(ISet<string> names, IEnumerable<YJv.oJ2> objects, Func<YJv.oJ2, string> getName, Func<IIsolates, bool> isolated)
        {
            foreach (YJv.oJ2 item in LJz.DiagramObjectExtensions.FlattenObjects(objects, false, true, false, true, false, false, null))
            {
                names.Add(getName(item));
                // A master that references itself would recurse without end; nothing here tracks
                // the masters already visited (as in the twin).
                if (item is ReferenceDiagramObject reference && !reference.BadMaster && !isolated(reference))
                {
                    AddGroupNames(names, reference.DiagramObjects, getName, isolated);
                }
            }
        }

        /// <summary>
        /// Holds the edit for BeginBatch: when the client closes the batch scope, the edit is
        /// submitted.
        /// </summary>
        private sealed class vb
        {
            public global::MelsaVanLib.Edits.CommandEditBase edit;

            internal void fkq()
            {
                SubmitEdit(edit);
            }
        }

        /// <summary>
        /// One shared instance whose methods are the filters, getters and setters handed to the
        /// routines of this class.
        /// </summary>
        private sealed class vd
        {
            public static readonly vd fks = new vd();

            internal bool fow(ImageBox imageBox)
            {
                // True only for image boxes whose base image is not vector.
                return !imageBox.IsBaseImageVector;
            }

            internal bool fox(DynamicPanel obj)
            {
                return obj.IsPercentWidth;
            }

            internal void foy(DynamicPanel obj, bool val)
            {
                obj.IsPercentWidth = val;
            }

            internal PanelScrollbars foz(DynamicPanel obj)
            {
                return obj.Scrollbars;
            }

            internal void fpa(DynamicPanel obj, PanelScrollbars value)
            {
                obj.Scrollbars = value;
            }

            internal bool fpb(YJv.oJ2 obj)
            {
                return obj is IIsolates;
            }

            /// <summary>
            /// The cast throws when obj is not IIsolates; fpb is the matching check.
            /// </summary>
            internal bool fpc(YJv.oJ2 obj)
            {
                return ((IIsolates)obj).IsolateRadioGroups;
            }

            internal void fpd(YJv.oJ2 obj, bool val)
            {
                ((IIsolates)obj).IsolateRadioGroups = val;
            }

            internal bool fpe(YJv.oJ2 obj)
            {
                return obj is IIsolates;
            }

            /// <summary>
            /// The cast throws when obj is not IIsolates; fpe is the matching check.
            /// </summary>
            internal bool fpf(YJv.oJ2 obj)
            {
                return ((IIsolates)obj).IsolateSelectionGroups;
            }

            internal void fpg(YJv.oJ2 obj, bool val)
            {
                ((IIsolates)obj).IsolateSelectionGroups = val;
            }

            internal jxTc.fxTB fqi(mxTP.VxTl menuItem)
            {
                return menuItem.SWoF();
            }

            internal double fqj(MenuObject obj)
            {
                return obj.MenuPadding;
            }

            internal IEnumerable<MenuObject> fqk(MenuObject obj)
            {
                return obj.SubMenuObjectsRecursive;
            }

            internal double fql(MenuObject obj)
            {
                return obj.MenuPadding;
            }

            internal void fqm(MenuObject obj, double val)
            {
                obj.MenuPadding = val;
            }

            internal jxTc.fxTB fqn(mxTP.VxTl menuItem)
            {
                return menuItem.SWoF();
            }

            internal IEnumerable<mxTP.VxTl> fqo(SxTg.ExTU menuItem)
            {
                return menuItem.UWoc();
            }

            internal jxTc.fxTB fqp(mxTP.VxTl menuItem)
            {
                return menuItem.SWoF();
            }

            internal int fqq(TreeNodeObject n)
            {
                return n.IndexInParent();
            }

            /// <summary>
            /// The input type list's label and value selectors of the static constructor
            /// (Quaratia/Platform/PropertyMap.cs): both give the localized name, as bM9.8 fills the
            /// list's items and build B's twins fsb/fsc do.
            /// </summary>
            internal string fsy(InputType x)
            {
                return InputTypeFunctions.Name(x);
            }

            internal string fsz(InputType x)
            {
                return InputTypeFunctions.Name(x);
            }
        }
    }
}
