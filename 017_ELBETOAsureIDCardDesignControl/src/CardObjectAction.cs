using System;
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Undo/redo of objects added to, deleted from or modified on a card side. The action holds
    /// clones of the objects (Guid kept): for Added/Deleted the objects themselves, for Modified
    /// their state before the change, which undo and redo swap with the live objects.
    /// </summary>
    internal class CardObjectAction : IUndoRedoAction
    {
        protected CardActions m_action;
        protected AsCardSideControl m_cardSide;
        protected DesignObjectList m_objects;

        internal CardObjectAction(CardActions action, AsCardSideControl cardSide, DesignObjectList objects)
        {
            m_action = action;
            m_cardSide = cardSide;
            m_objects = objects;
        }

        public virtual void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            switch (m_action)
            {
                case CardActions.Added:
                    RemoveObjects(dataFieldActionHandler);
                    break;
                case CardActions.Deleted:
                    AddObjects(dataFieldActionHandler);
                    break;
                default:
                    SwapObjects(dataFieldActionHandler);
                    break;
            }
            m_cardSide.Invalidate();
        }

        public virtual void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            switch (m_action)
            {
                case CardActions.Added:
                    AddObjects(dataFieldActionHandler);
                    break;
                case CardActions.Deleted:
                    RemoveObjects(dataFieldActionHandler);
                    break;
                default:
                    SwapObjects(dataFieldActionHandler);
                    break;
            }
            m_cardSide.Invalidate();
        }

        /// <summary>
        /// Puts clones of the held objects on the card (the held ones stay for the next cycle).
        /// </summary>
        private void AddObjects(DataFieldActionHandler dataFieldActionHandler)
        {
            DesignObjectList added = new DesignObjectList(m_objects.Count);
            foreach (AsDesignObjectDrawn obj in m_objects)
            {
                AsDesignObjectDrawn copy = (AsDesignObjectDrawn)obj.Clone();
                if (m_cardSide.AddObject(copy, copy.Panel, false))
                    added.Add(copy);
            }
            AsCardSideControl.HandleDataFieldAddAction(dataFieldActionHandler, added);
        }

        /// <summary>
        /// Removes the live objects that have the Guids of the held objects.
        /// </summary>
        private void RemoveObjects(DataFieldActionHandler dataFieldActionHandler)
        {
            DesignObjectList removed = new DesignObjectList(m_objects.Count);
            foreach (AsDesignObjectDrawn obj in m_objects)
            {
                DesignObjectInfo info = m_cardSide.GetDesignObjectInfoByGuid(obj.Guid);
                if (info != null)
                    removed.Add(info.DesignObject);
            }
            AsCardSideControl.HandleDataFieldRemoveAction(dataFieldActionHandler, removed);
            foreach (AsDesignObjectDrawn obj in removed)
            {
                m_cardSide.RemoveObject(obj, true, true);
            }
        }

        /// <summary>
        /// Exchanges each held object with the live object of the same Guid, keeping its panel
        /// and z-order; the live one is held for the opposite operation. A data field renamed
        /// or retyped in between is renamed back through the data field handler.
        /// </summary>
        private void SwapObjects(DataFieldActionHandler dataFieldActionHandler)
        {
            for (int i = 0; i < m_objects.Count; i++)
            {
                AsDesignObjectDrawn held = m_objects[i];
                DesignObjectInfo info = m_cardSide.GetDesignObjectInfoByGuid(held.Guid);
                if (info == null)
                    continue;

                AsDesignObjectDrawn live = info.DesignObject;
                if (live is IDesignObjectDataField && held is IDesignObjectDataField && dataFieldActionHandler != null)
                {
                    IDesignObjectDataField liveField = (IDesignObjectDataField)live;
                    IDesignObjectDataField heldField = (IDesignObjectDataField)held;
                    if (liveField.FieldName != heldField.FieldName || liveField.FieldType != heldField.FieldType)
                    {
                        dataFieldActionHandler.EnqueueAction(new DataFieldModifiedAction(liveField.FieldName, heldField.FieldName, liveField.FieldType, heldField.FieldType));
                    }
                }

                live.SelectionChanged -= new EventHandler(m_cardSide.DesignObjSelectionChanged);
                m_cardSide.RemoveObject(live, false, false);
                m_cardSide.AddObject(held, info.Panel, false);
                AsDesignObjectLayer layer = m_cardSide.PanelManager[info.Panel];
                layer.Remove(held);
                layer.Insert(Math.Min(info.Index, layer.Count), held);
                m_objects[i] = live;
            }
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Undo/redo of a text or data field's properties, together with the barcodes linked to it.
    /// </summary>
    internal class DataFieldPropertiesAction : CardObjectAction
    {
        internal DataFieldPropertiesAction(AsCardSideControl cardSide, AsDesignControl designControl, AsDesignObjectStringField designObject, DesignObjectList linkedObjects)
            : base(CardActions.Modified, cardSide, new DesignObjectList(designObject))
        {
            m_objects.AddRange(linkedObjects);
        }
    }

    /// <summary>
    /// Undo/redo of an image field's properties.
    /// </summary>
    internal class ImageFieldPropertiesAction : CardObjectAction
    {
        internal ImageFieldPropertiesAction(AsCardSideControl cardSide, AsDesignObjectImageField designObject)
            : base(CardActions.Modified, cardSide, new DesignObjectList(designObject))
        {
        }
    }

    /// <summary>
    /// Undo/redo of a compound field's properties. The data field actions the properties dialog
    /// made are reversed on undo and made again on redo.
    /// </summary>
    internal class CompoundFieldPropertiesAction : CardObjectAction
    {
        internal CompoundFieldPropertiesAction(AsCardSideControl cardSide, AsDesignObjectCompoundField designObject)
            : base(CardActions.Modified, cardSide, new DesignObjectList(designObject))
        {
            DataFieldActionStack = new Stack<IDataFieldAction>();
        }

        internal Stack<IDataFieldAction> DataFieldActionStack { get; set; }

        public override void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            base.Undo(dataFieldActionHandler);
            // The stack gives the latest action first, which is the order to reverse them in.
            foreach (IDataFieldAction action in DataFieldActionStack)
            {
                dataFieldActionHandler.EnqueueAction(action.CreateInverseAction());
            }
        }

        public override void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            base.Redo(dataFieldActionHandler);
            IDataFieldAction[] actions = DataFieldActionStack.ToArray();
            for (int i = actions.Length - 1; i >= 0; i--)
            {
                dataFieldActionHandler.EnqueueAction(actions[i]);
            }
        }
    }

    /// <summary>
    /// Undo/redo of a change to a card side's backgrounds: the whole list is held as clones and
    /// swapped with the side's list.
    /// </summary>
    internal class CardBackgroundAction : IUndoRedoAction
    {
        private AsCardSideControl m_cardSide;
        private SortedList<uint, AsCardSideControl.Background> m_backgrounds;

        internal CardBackgroundAction(AsCardSideControl cardSide, SortedList<uint, AsCardSideControl.Background> backgrounds)
        {
            m_cardSide = cardSide;
            m_backgrounds = new SortedList<uint, AsCardSideControl.Background>(backgrounds.Count);
            foreach (KeyValuePair<uint, AsCardSideControl.Background> entry in backgrounds)
            {
                m_backgrounds.Add(entry.Key, (AsCardSideControl.Background)entry.Value.Clone());
            }
        }

        public void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            Swap();
        }

        public void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            Swap();
        }

        private void Swap()
        {
            SortedList<uint, AsCardSideControl.Background> current = m_cardSide.BackgroundSortedList;
            m_cardSide.BackgroundSortedList = m_backgrounds;
            m_backgrounds = current;
            m_cardSide.SetCurrentBackground(null, true);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Undo/redo of a technology added to or removed from the card.
    /// </summary>
    internal class CardTechnologyAction : IUndoRedoAction
    {
        private CardActions m_action;
        private AsDesignControl m_designControl;
        private TechnologyDeviceInfo m_techDeviceInfo;

        internal CardTechnologyAction(CardActions action, AsDesignControl designControl, TechnologyDeviceInfo techDeviceInfo)
        {
            m_action = action;
            m_designControl = designControl;
            m_techDeviceInfo = techDeviceInfo;
        }

        public void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            if (m_action == CardActions.Added)
                m_designControl.RemoveTechnology(m_techDeviceInfo, false);
            else
                m_designControl.AddTechnology(m_techDeviceInfo, false);
        }

        public void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            if (m_action == CardActions.Added)
                m_designControl.AddTechnology(m_techDeviceInfo, false);
            else
                m_designControl.RemoveTechnology(m_techDeviceInfo, false);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Undo/redo of the card's properties: size, custom size, number of sides and orientation.
    /// </summary>
    internal class CardPropertyAction : IUndoRedoAction
    {
        private AsDesignControl m_designControl;
        private CardSize m_cardSize;
        private Size m_customCardSize;
        private CardNumberOfSides m_numberOfSides;
        private CardOrientation m_orientation;

        internal CardPropertyAction(AsDesignControl designControl)
        {
            m_designControl = designControl;
            m_cardSize = designControl.CardSize;
            m_customCardSize = designControl.CustomCardSize;
            m_numberOfSides = designControl.CardNumberOfSides;
            m_orientation = designControl.Orientation;
        }

        public void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            Swap();
        }

        public void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            Swap();
        }

        private void Swap()
        {
            CardPropertyAction current = new CardPropertyAction(m_designControl);
            m_designControl.CustomCardSize = m_customCardSize;
            m_designControl.CardSize = m_cardSize;
            m_designControl.Orientation = m_orientation;
            m_designControl.CardNumberOfSides = m_numberOfSides;
            m_cardSize = current.m_cardSize;
            m_customCardSize = current.m_customCardSize;
            m_numberOfSides = current.m_numberOfSides;
            m_orientation = current.m_orientation;
        }

        public void Dispose()
        {
        }
    }
}
