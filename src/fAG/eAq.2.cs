/*
 * Builds the per-object property panel for diagram objects and routes edits back to them as
 * recorded changes. AddDiagramObject registers each object, subscribes to its change events and
 * builds one control per widget-specific property through CreatePropControl, which mostly
 * dispatches to CreateCheckBox or to other builders. Change handlers take the object from the
 * sender and pass its Dj8v() value to RjCJ. Each Set overload and carefulCreateHistory does
 * nothing unless GjCa() returns true. The recording path also requires
 * ML6.EditExtensions.IsValidEdit to accept the change, and it wraps the edit in a Host state save
 * and restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RrbM;
using WidgetSpecificProps = Quaratia.Platform.Controls.WidgetSpecificProps;
using CL3;
using PHd;
using sHu;

namespace fAG
{
    public partial class eAq : GridDefinitions.GridDefinition, drbs, No7.co5
    {
        #region PossibleKeySpecificProps event and trigger

        /// <summary>
        /// When the list of possible properties associated with possible keys has been changed.
        /// </summary>
        public event EventHandler PossibleKeySpecificPropsChanged
        {
            // Handlers are kept in pj8R rather than a plain delegate field, so both add and remove
            // go through that one store.
            add => this.pj8R.Add(value);
            remove => this.pj8R.Remove(value);
        }

        /// <summary>
        /// Raises PossibleKeySpecificPropsChanged with this as sender and no event data.
        /// </summary>
        private void OnPossibleKeySpecificPropsChanged()
        {
            // The scope from VjCd() is disposed when Raise returns or throws, because of the using
            // block.
            using (VjCd())
            {
                this.pj8R.Raise(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Adds the diagram object and builds the controls for its widget-specific properties.
        /// </summary>
        /// <param name="diagramObject">Diagram object to add.</param>
        private void AddDiagramObject(TAF.fA1 diagramObject)
        {
            // The object is added to Rj8i and both handlers are attached before any controls
            // exist. A handler that runs during control creation can therefore already find the
            // object.
            Rj8i.Add(diagramObject);
            diagramObject.mjtI(new EventHandler(PropertyInstanceAll_Changed));
            diagramObject.KjtY(new EventHandler(PropertyInstanceValueChanged));

            // Each prop in Props gets one control, which goes to bj8I and into the object's Hjtl
            // map under that prop. For a prop with no case in CreatePropControl, the null it
            // returns is what gets passed to oYmb and stored.
            foreach (WidgetSpecificProps prop in diagramObject.Props)
            {
                Qw3.kwG control = CreatePropControl(prop, diagramObject.Qj8Z());
                bj8I.oYmb(control);
                diagramObject.Hjtl[prop] = control;
            }

            // The content and its spacing are set up before the section is created, then attached
            // as Content.
            cwp.AwM content = new cwp.AwM(true, 0d, true, null);
            // The content is built with its spacing set to 18 before the section exists, so it is
            // complete when it is assigned as Content.
            content.NYxC(18d);

            string title = diagramObject.gj8t().ToUpper();
            string suffix;
            // The suffix depends on the length of gj8t(), not of the upper-cased title. For
            // example, a name of 12 characters takes the first string and one of 11 takes the
            // second.
            if (diagramObject.gj8t().Length >= 12)
            {
                suffix = DfF.nf1.i2JE(fraD.xraI.qESJ(85474));
            }
            else
            {
                suffix = DfF.nf1.i2JE(fraD.xraI.qESJ(85490));
            }

            Quaratia.Controls.SectionHeading section = new Quaratia.Controls.SectionHeading(string.Concat(title, suffix), null, false, false, -1d, false);
            section.ShowSeparator = true;
            section.ContentIndent = 0d;
            section.Content = content;
            section.AlwaysExpanded = true;

            // The toggle button is created with Micro size in a Panel context and Toggle switched
            // on. It becomes the section's header control.
            sWC.MWO toggleButton = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(35408)), Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel);
            toggleButton.Toggle = true;

            section.HeaderControl = toggleButton;
            // The section and its header button are handed back to the object through qj8m, after
            // all of the section's properties are set.
            diagramObject.qj8m(section, toggleButton);
        }

        private void PropertyInstanceAll_Changed(object sender, EventArgs e)
        {
            // The sender must be a TAF.fA1, or the cast throws InvalidCastException.
            TAF.fA1 diagramObject = (TAF.fA1)sender;
            RevertPropertyIfNotCurrentWithButConsistentWithShadow(diagramObject);
            // Unlike PropertyInstanceValueChanged, this handler also passes the object's Dj8v()
            // value to yY3a on the vjCm() result, after RjCJ has run.
            vjCm().yY3a(diagramObject.Dj8v());
        }

        private void PropertyInstanceValueChanged(object sender, EventArgs e)
        {
            TAF.fA1 diagramObject = (TAF.fA1)sender;
            RevertPropertyIfNotCurrentWithButConsistentWithShadow(diagramObject);
        }

        private void RevertPropertyIfNotCurrentWithButConsistentWithShadow(TAF.fA1 diagramObject)
        {
            // oFSc is called on the Dj8v() value before RjCJ receives it by reference. RjCJ may
            // therefore replace the local pv, and that replacement is not written back to the
            // object here.
            cwp.AwM pv = diagramObject.Dj8v();
            pv.oFSc();
            RjCJ(diagramObject, ref pv);
        }

        private void OnSelChanged(object a, EventArgs b)
        {
        }

        /// <summary>
        /// Maps one property to its control, and possibleKeys goes to every builder. Most cases
        /// create a checkbox with a fixed label, and both fit-to-content variants share one label.
        /// The remaining cases go to the qjNH, wjCi and other builders, and any property without a
        /// case yields null.
        /// </summary>
        private Qw3.kwG CreatePropControl(WidgetSpecificProps prop, ICollection<string> possibleKeys)
        {
            switch (prop)
            {
                case WidgetSpecificProps.Disable:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(85516)));
                case WidgetSpecificProps.Selected:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(85536)));
                case WidgetSpecificProps.ErrorStyle:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(13144)));
                case WidgetSpecificProps.PreserveCorners:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(57514)));
                case WidgetSpecificProps.FitToImage:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(57486)));
                case WidgetSpecificProps.FitToContent:
                case WidgetSpecificProps.FitToHtmlContent:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(62466)));
                case WidgetSpecificProps.Propagate:
                {
                    string label;
                    // The Propagate label is chosen by the first key found, checked in a fixed
                    // order. For example, keys holding both the 16426 and 18186 strings get the
                    // 85556 label. Keys holding none of the three get the 85878 fallback.
                    if (possibleKeys.Contains(fraD.xraI.qESJ(16426)))
                    {
                        label = DfF.nf1.i2JE(fraD.xraI.qESJ(85556));
                    }
                    else if (possibleKeys.Contains(fraD.xraI.qESJ(16486)))
                    {
                        label = DfF.nf1.i2JE(fraD.xraI.qESJ(85674));
                    }
                    else if (possibleKeys.Contains(fraD.xraI.qESJ(18186)))
                    {
                        label = DfF.nf1.i2JE(fraD.xraI.qESJ(85776));
                    }
                    else
                    {
                        label = DfF.nf1.i2JE(fraD.xraI.qESJ(85878));
                    }
                    return CreateCheckBox(possibleKeys, prop, label);
                }
                case WidgetSpecificProps.IsPercentWidth:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(62498)));
                case WidgetSpecificProps.Readonly:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(85932)));
                case WidgetSpecificProps.ShowTreeNodeIcon:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(85954)));
                case WidgetSpecificProps.IsolateRadioButtons:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(85998)));
                case WidgetSpecificProps.IsolateSelectionButtons:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86042)));
                case WidgetSpecificProps.AutoFitWidth:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86094)));
                case WidgetSpecificProps.AutoFitHeight:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86126)));
                case WidgetSpecificProps.SelectionGroup:
                    // Only SelectionGroup passes a second string to qjNH. AssignRadio and
                    // InputType pass null there.
                    return qjNH(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86160)), DfF.nf1.i2JE(fraD.xraI.qESJ(86194)));
                case WidgetSpecificProps.AssignRadio:
                    return qjNH(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86218)), null);
                case WidgetSpecificProps.InputType:
                    return qjNH(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86260)), null);
                case WidgetSpecificProps.Tooltip:
                    // The wjCi calls differ in their boolean: Tooltip passes false with an extra
                    // string, and MaxLength passes true with null.
                    return wjCi(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86284)), false, DfF.nf1.i2JE(fraD.xraI.qESJ(86302)));
                case WidgetSpecificProps.MaxLength:
                    return wjCi(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86312)), true, null);
                case WidgetSpecificProps.Hint:
                    return mjCR(possibleKeys, DfF.nf1.i2JE(fraD.xraI.qESJ(86336)));
                case WidgetSpecificProps.PinToBrowser:
                    return vjCc(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(62550)));
                case WidgetSpecificProps.ImportImage:
                    return ojNX(possibleKeys, prop);
                case WidgetSpecificProps.ExpandCollapse:
                    return vj0W(possibleKeys);
                case WidgetSpecificProps.TreeNodeIcon:
                    return Tj0M(possibleKeys);
                case WidgetSpecificProps.TreeNodeGrid:
                    return Mj0H(possibleKeys);
                case WidgetSpecificProps.AssignSubmit:
                    return tjC1(possibleKeys, DfF.nf1.i2JE(fraD.xraI.qESJ(86348)));
                case WidgetSpecificProps.ListItems:
                    return Uj0n(possibleKeys, DfF.nf1.i2JE(fraD.xraI.qESJ(86378)));
                case WidgetSpecificProps.ShapeReferencePage:
                    return qj0l(possibleKeys, DfF.nf1.i2JE(fraD.xraI.qESJ(86402)));
                case WidgetSpecificProps.AutoUpdate:
                    return CreateCheckBox(possibleKeys, prop, DfF.nf1.i2JE(fraD.xraI.qESJ(86434)));
                case WidgetSpecificProps.SvgToShapes:
                    return cjN0(possibleKeys);
                case WidgetSpecificProps.SliceCrop:
                    return gjNB(possibleKeys);
                case WidgetSpecificProps.SelectShape:
                    return Gj0E(possibleKeys);
                case WidgetSpecificProps.Flip:
                    return EjN8(possibleKeys);
                case WidgetSpecificProps.VectorOps:
                    return Oj0r(possibleKeys);
                case WidgetSpecificProps.CellGrid:
                    return cj0y(possibleKeys);
                case WidgetSpecificProps.HasIxStyle:
                    return hj05(possibleKeys);
                default:
                    return null;
            }
        }

        private Qw3.kwG CreateCheckBox(ICollection<string> possibleKeysAssignedToControl, WidgetSpecificProps diagramObjectProp, string label)
        {
            // Every checkbox is created with Rj8d and the same fixed flags, and only its label
            // differs.
            LOj.XOw checkBox = new LOj.XOw(label, Rj8d, true, false, false, true);
            // The keys collection is stored by reference, so later changes to that collection are
            // visible through sj8k. Both maps are keyed by the checkbox instance and get their
            // entries before cjNa is attached.
            sj8k[checkBox] = possibleKeysAssignedToControl;
            gj8A[checkBox] = diagramObjectProp;
            checkBox.eqvX(new EventHandler(cjNa));
            return checkBox;
        }

        private IEnumerable<FRF.sR1> GetPossibleKeySpecificProps(ICollection<string> possibleKeysAssignedToControl)
        {
            // The key set picks the source: if it contains the 18186 key, Gj8u is filtered by the
            // key names, and otherwise Widgets is.
            if (possibleKeysAssignedToControl.Contains(fraD.xraI.qESJ(18186)))
            {
                return CRj.LogicExtensions.OfTypeNames(Gj8u, possibleKeysAssignedToControl);
            }
            else
            {
                return CRj.LogicExtensions.OfTypeNames(Widgets, possibleKeysAssignedToControl);
            }
        }

        #region Utility Functions

        /// <summary>
        /// Checks to see if the value is consistent across all the elements in the enumerable sequence.
        /// Uses the <paramref name="elementToValue"/> function to map from elements to values.
        /// <para>
        /// Returns <paramref name="missingValue"/> if the values differ or the sequence is empty.
        /// </para>
        /// </summary>
        public static TValue Consistent<TValue, TSource>(TValue missingValue, IEnumerable<TSource> sourceList, kHp.VHP<TSource, TValue> elementToValue)
        {
            // Starting from missingValue means an empty sequence returns it unchanged.
            TValue value = missingValue;
            bool first = true;
            foreach (TSource source in sourceList)
            {
                if (first)
                {
                    // The first element sets the reference value, and each later one is compared
                    // with object.Equals, so two nulls count as equal. For example, mapped values
                    // 3, 3, 3 return 3, while 3, 4 return missingValue as soon as the 4 is seen.
                    value = elementToValue.Invoke(source);
                    first = false;
                }
                else if (!object.Equals(value, elementToValue.Invoke(source)))
                {
                    return missingValue;
                }
            }
            return value;
        }

        private void Set<RequestedValue>(PHd.dHq<ICollection<string>, RequestedValue> setProp, ICollection<string> currentPossibleKeys, RequestedValue value)
        {
            // When GjCa() is false the setter is skipped without any signal to the caller.
            if (GjCa())
            {
                setProp.Invoke(currentPossibleKeys, value);
            }
        }

        private void SetWithLock(sHu.JHH<ICollection<string>> setProp, ICollection<string> value)
        {
            if (GjCa())
            {
                setProp.Invoke(value);
            }
        }

        /// <summary>
        /// Sets properties of the diagram objects.  setProp will call back into a function in this class that processes the value
        /// into a property of an diagram object and then set that value.
        /// </summary>
        /// <typeparam name="RequestedValue">The type of the value to use to set the property</typeparam>
        /// <typeparam name="TDiagramObject">Diagram objects must be a subtype of FRF.sR1</typeparam>
        /// <param name="diagramObjectList">The list of diagram objects whose properties will be updated</param>
        /// <param name="value">The value that will be used to set the property</param>
        /// <param name="getProp">Function that reads the property of the diagram object</param>
        /// <param name="setProp">Function that sets the penultimate property of the diagram object</param>
        private void Set<RequestedValue, TDiagramObject>(IEnumerable<TDiagramObject> diagramObjectList, RequestedValue value, kHp.VHP<TDiagramObject, RequestedValue> getProp, PHd.dHq<TDiagramObject, RequestedValue> setProp, bool onlyKeysThatDontPropagate = true)
            where TDiagramObject : FRF.sR1
        {
            // This check runs before the P1k record is built, so nothing is allocated when GjCa()
            // is false. carefulCreateHistory checks GjCa() again anyway.
            if (GjCa())
            {
                carefulCreateHistory(

                    new S1T.P1k<RequestedValue, TDiagramObject>( // object used to keep track of the state data for the change
                        /* diagramObjects:         */ diagramObjectList,
                        /* value:                  */ value,
                        /* getProp:                */ getProp,
                        /* setWithoutNotification: */ setProp
                    ),
                    onlyKeysThatDontPropagate
                );
            }
        }

        private void Set(EH4.bHT<CL3.EditBase> createChange)
        {
            if (GjCa())
            {
                // The factory runs only after GjCa() passes, so no change object is built
                // otherwise. This path always passes true for onlyKeysThatDontPropagate.
                carefulCreateHistory(createChange.Invoke(), true);
            }
        }

        private void carefulCreateHistory(CL3.EditBase propertyChange, bool onlyKeysThatDontPropagate = true)
        {
            // An edit that IsValidEdit rejects is dropped before GjCa() is consulted or the host
            // state is touched.
            if (!ML6.EditExtensions.IsValidEdit(propertyChange))
            {
                return;
            }

            if (!GjCa())
            {
                return;
            }

            // The Host state is captured before the edit is recorded on DiagramEditor and handed
            // back to XFxe afterwards. Recording the edit happens between the two calls.
            irxv.srxh state = Host.yFxh();
            carefulCreateHistory(DiagramEditor, propertyChange, onlyKeysThatDontPropagate);
            Host.XFxe(state);
        }

        /// <summary>
        /// Takes object parameters and casts inside, so a node that is not sQP.HQ4 or a change that
        /// is not CL3.EditBase throws InvalidCastException here.
        /// </summary>
        private static void carefulCreateHistory(object node, object propertyChange, bool onlyKeysThatDontPropagate = true)
        {
            ((sQP.HQ4)node).SGpA((CL3.EditBase)propertyChange, onlyKeysThatDontPropagate);
        }

        #endregion
    }
}
