/*
 * Keeps five print panel buttons and a PrintPanelManager in step in both directions. Button
 * actions set the manager's current layer or a layer's visibility, and manager events set the
 * matching button's Activated or Checked state. The constructor maps each panel type to its button
 * both in panelButtons and in each button's Tag. Manager events are only handled once LayerManager
 * has been assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class PrintPanelsControl : XtraUserControl
    {
        private PrintPanelManager layerManager;

        internal PrintPanelManager LayerManager
        {
            get { return layerManager; }
            // Each non-null manager assigned here gets both handlers attached.
            set
            {
                layerManager = value;
                if(layerManager != null)
                {
                    layerManager.CurrentLayerChanged += layerManager_CurrentLayerChanged;
                    layerManager.LayerVisibilityChanged += layerManager_LayerVisibilityChanged;
                }
            }
        }

        private void button_ButtonAction(object sender, PrintPanelButtonEventArgs e)
        {
            switch(e.EventType)
            {
                case PrintPanelButtonEventType.Activated:
                    // The Tag set in the constructor picks the layer to make current.
                    LayerManager.CurrentLayer = LayerManager[(PanelType)e.Button.Tag];
                    if(!e.Button.Checked)
                        e.Button.Checked = true;
                    // Clears Activated on every other button, so only one button stays active.
                    foreach(PrintPanelButton b in panelButtons.Values)
                    {
                        if(e.Button != b)
                            if(b.Activated)
                                b.Activated = false;
                    }
                    break;
                case PrintPanelButtonEventType.Checked:
                case PrintPanelButtonEventType.Unchecked:
                    // Checked makes the layer visible and Unchecked hides it.
                    LayerManager[(PanelType)e.Button.Tag].Visible = (e.EventType == PrintPanelButtonEventType.Checked ? true : false);
                    break;
            }
            base.Invalidate();
        }

        private void layerManager_CurrentLayerChanged(object sender, LayerEventArgs e)
        {
            // A null current layer leaves all buttons as they are.
            if (e.layer != null)
            {
                panelButtons[e.layer.PanelType].Activated = true;
            }
        }

        private void layerManager_LayerVisibilityChanged(object sender, LayerEventArgs e)
        {
            // The layer's PanelType must be one of the five keys added in the constructor.
            panelButtons[e.layer.PanelType].Checked = e.layer.Visible;
        }

        public PrintPanelsControl()
        {
            InitializeComponent();

            panelButtons.Add(PanelType.Color, colorPanelButton);
            panelButtons.Add(PanelType.K, kPanelButton);
            panelButtons.Add(PanelType.Film, fPanelButton);
            panelButtons.Add(PanelType.Image, iPanelButton);
            panelButtons.Add(PanelType.Overlay, oPanelButton);

            foreach (PrintPanelButton item in panelButtons.Values)
            {
                item.ButtonAction += new EventHandler<PrintPanelButtonEventArgs>(button_ButtonAction);
            }

            // button_ButtonAction casts these Tags back to PanelType to find each button's layer.
            colorPanelButton.Tag = PanelType.Color;
            kPanelButton.Tag = PanelType.K;
            fPanelButton.Tag = PanelType.Film;
            iPanelButton.Tag = PanelType.Image;
            oPanelButton.Tag = PanelType.Overlay;
        }

        SortedList<PanelType, PrintPanelButton> panelButtons = new SortedList<PanelType, PrintPanelButton>();
    }
}
