/*
 * Lets the user pick an image asset and choose which widgets it applies to. The preview control
 * holds the current image. The choose and reset buttons replace that image and set Automatic, and
 * the preview's change handler copies the new value into Image. On acceptance, the selected radio
 * button decides whether AffectedWidgets is the selected widgets, their siblings, or their
 * parents' descendants.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace GsO
{
    public class ManageWidgetNotesDialog : mEc.hEL
    {
		private pCw.ECW      previewImage;
		private wOW.HO2      rbSelectedWidgets;
		private wOW.HO2      rbSiblings;
		private wOW.HO2      rbSiblingsAndDescendants;
		private Yl3.ImageAsset      _image;
		private bool         _automatic;
		private IEnumerable<FRF.sR1> _selectedWidgets;
		private IEnumerable<FRF.sR1> _affectedWidgets;

		private void InitializeComponent()
		{
			var layout = new GridDefinitions.GridDefinition();
			layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
			layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			layout.eYjO(5d);

			var headerLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			headerLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173146));

			var previewLayout = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			previewLayout.Vertical = false;
			previewLayout.PYL2(new NrVy.prKz(10d, 10d, 0d, 5d));
			previewLayout.NYxC(5d);

			previewImage = new pCw.ECW();
			previewImage.VYqC(new xrnm.wrnp(16d, 16d));
			previewImage.EYqm(true);

			var buttonsPanel = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
			buttonsPanel.VerticalAlignment = LayoutAlignment.Center;
			buttonsPanel.eYL5(300d);

			var buttonsLayout = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			buttonsLayout.Vertical = false;
			buttonsLayout.NYxC(5d);

			var chooseButton = new sWC.MWO();
			chooseButton.bYLx(true);
			chooseButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(93396));
			chooseButton.eYmH(btnChoose_Click);

			var resetButton = new sWC.MWO();
			resetButton.bYLx(true);
			resetButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(112656));
			resetButton.eYmH(btnReset_Click);

			var applyToGroup = new hC1.YCc();
			applyToGroup.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(166436));

			var applyToContainer = new lCS.RadioButtonSet();

			var optionsLayout = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
			optionsLayout.NYxC(5d);

			rbSelectedWidgets = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
			rbSelectedWidgets.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173320));

			rbSiblings = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
			rbSiblings.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173352));

			rbSiblingsAndDescendants = new wOW.HO2("", ControlSize.Regular, true, false, false, true);
			rbSiblingsAndDescendants.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173400));
			rbSiblingsAndDescendants.Selected = true;

			var footerLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			footerLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(173484));

			previewImage.dYYG(Image);
			previewImage.KYYn(previewImage_ValueChanged);

			optionsLayout.LYU6(new Qw3.kwG[] { rbSelectedWidgets, rbSiblings, rbSiblingsAndDescendants });
			applyToContainer.lYUx(optionsLayout, true);
			applyToGroup.lYUx(applyToContainer, true);
			buttonsLayout.LYU6(new Qw3.kwG[] { chooseButton, resetButton });
			buttonsPanel.lYUx(buttonsLayout, true);
			previewLayout.LYU6(new Qw3.kwG[] { previewImage, buttonsPanel });
			layout.LYU6(new Qw3.kwG[] { headerLabel, previewLayout, applyToGroup, footerLabel });

			Content = layout;
		}

		private void previewImage_ValueChanged(object sender, EventArgs e)
		{
			// Keeps Image in step with the preview, whichever button changed it.
			Image = previewImage.oYY7();
		}

		private void OnAccepted(object sender, f5i.F5X e)
		{
			AffectedWidgets = GetAffectedWidgets();
		}

		private IEnumerable<FRF.sR1> GetAffectedWidgets()
		{
			// The radio buttons are checked in order, and if none is selected the result is null.
			if (rbSelectedWidgets.Selected)
				return SelectedWidgets;
			if (rbSiblings.Selected)
				return TreeNodeObject.GetSiblings(SelectedWidgets);
			if (rbSiblingsAndDescendants.Selected)
				return TreeNodeObject.GetParentDescendants(SelectedWidgets);
			return null;
		}

		private void btnChoose_Click(object sender, P57.H55 e)
		{
			Yl3.ImageAsset? chosen = uBJ.YBo.IO4d(false);
			// No value leaves both the preview and Automatic untouched.
			if (!chosen.HasValue) return;
			// Choosing the image already shown is ignored, so Automatic is set only on a real
			// change.
			if (chosen.Value != previewImage.oYY7())
			{
				previewImage.dYYG(chosen.Value);
				Automatic = true;
			}
		}

		private void btnReset_Click(object sender, P57.H55 e)
		{
			// Resetting while the default is already shown does nothing and leaves Automatic
			// unchanged.
			if (previewImage.oYY7() == Yl3.ImageAsset.Default) return;
			previewImage.dYYG(Yl3.ImageAsset.Default);
			Automatic = true;
		}

		public Yl3.ImageAsset Image
		{
			get { return _image; }
			set { _image = value; }
		}

        public bool Automatic
		{
			get { return _automatic; }
			set { _automatic = value; }
		}

		public IEnumerable<FRF.sR1>  SelectedWidgets
		{
			get { return _selectedWidgets; }
			set { _selectedWidgets = value; }
		}

		[P4y.uEz]
		public IEnumerable<FRF.sR1> AffectedWidgets
		{
			get { return _affectedWidgets; }
			set { _affectedWidgets = value; }
		}
    }
}
