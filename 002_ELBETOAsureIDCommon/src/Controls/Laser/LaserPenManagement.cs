/*
 * Shows the laser text pens and image pens in two grids and lets the user add, edit, copy and
 * delete pens, restore the defaults, and edit cells in place. The two pen stores are the data:
 * each grid is bound to the first table of a name-sorted data set, and after any stored change
 * that grid is reloaded rather than patched. Ribbon commands act on one grid only, chosen by the
 * focused-row appearance flag that the Enter and Leave handlers turn on and off. In-place edits
 * pass a unique-name check in ValidateRow before RowUpdated writes them back to the store.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ELBETO.AsureID.AppData;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common.Properties;

namespace ELBETO.AsureID.Common.Controls.Laser
{
   public partial class LaserPenManagement : Form
   {
      /// <summary>
      /// Stores are created in the constructor and used for every load, update, delete, copy and
      /// restore of text pens.
      /// </summary>
      private readonly ILaserTextPens _laserTextPens;
      private readonly ILaserImagePens _laserImagePens;

      /// <summary>
      /// InitializeComponent must run first, because the loads below assign DataSource to grids it
      /// creates.
      /// </summary>
      public LaserPenManagement()
      {
         InitializeComponent();

         _laserTextPens = new LaserTextPens();
         _laserImagePens = new LaserImagePens();

         // Only the image grid's focused-row flag is cleared here, so the image grid is not taken
         // as the command target until the user enters it.
         LoadPensFromDb();
         (ImagePens_gridControl.MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = false;
      }

      /// <summary>
      /// Fills both grids. The same loaders are reused after each stored change.
      /// </summary>
      private void LoadPensFromDb()
      {
         GetTextPensFromDb();
         GetImagePensFromDb();
      }

      private void GetTextPensFromDb()
      {
         // Open(false) gates the bind. If it returns false, the grid keeps whatever DataSource it
         // already had. The rows come sorted by name, so a pen's row handle can shift after any
         // reload.
         if (_laserTextPens.Open( false ))
            TextPens_gridControl.DataSource = _laserTextPens.GetDataSetSortedByName().Tables[0];
      }

      /// <summary>
      /// Same pattern as the text loader, using the image pen store.
      /// </summary>
      private void GetImagePensFromDb()
      {
         if( _laserImagePens.Open( false ) )
            ImagePens_gridControl.DataSource = _laserImagePens.GetDataSetSortedByName().Tables[0];
      }

      /// <summary>
      /// The pen dialog stores the pen on Apply; when it returns OK the grid is reloaded from the
      /// store.
      /// </summary>
      private void addTextPen_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         // The dialog is disposed after it closes. A Cancel result leaves the grid unreloaded.
         using( var penText = new PenText() )
         {
            if( penText.ShowDialog() == DialogResult.OK )
            {
               GetTextPensFromDb();
            }
         }
      }

      /// <summary>
      /// Mirrors the text pen add, using the image pen dialog and store.
      /// </summary>
      private void addImagePen_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         using( var penImage = new PenImage() )
         {
            if( penImage.ShowDialog() == DialogResult.OK )
            {
               GetImagePensFromDb();
            }
         }
      }

      private void TextPens_gridControl_Click( object sender, EventArgs e ){}

      /// <summary>
      /// The row is read by column position: 0 is ID, 1 is name, 2 power, 3 speed, 4 frequency.
      /// This order must match the table that GetDataSetSortedByName returns.
      /// </summary>
      private void TextPens_bandedGridView_RowUpdated( object sender, RowObjectEventArgs e )
      {
         var row = ( (DataRowView)e.Row ).Row;
         // Rows with no edits are skipped, so the store is written only when a cell value changed.
         if( row.RowState == DataRowState.Unchanged )
            return;

         var id = row.ItemArray[0];
         // The stored pen is fetched by ID and only these four fields are overwritten. Any other
         // pen properties keep their stored values.
         var pen = _laserTextPens.Get( (long)id );
         pen.Name = (string)row.ItemArray[1];
         pen.Power = Convert.ToInt32( row.ItemArray[2] );
         pen.Speed = Convert.ToInt32( row.ItemArray[3] );
         pen.Frequency = Convert.ToInt32( row.ItemArray[4] );
         _laserTextPens.Update( pen );
      }

      /// <summary>
      /// Same write-back as the text grid, using the image pen store and the same column positions.
      /// </summary>
      private void ImagePens_bandedGridView_RowUpdated( object sender, RowObjectEventArgs e )
      {
         var row = ( (DataRowView)e.Row ).Row;
         if( row.RowState == DataRowState.Unchanged )
            return;

         var id = row.ItemArray[0];
         var pen = _laserImagePens.Get( (long)id );
         pen.Name = (string)row.ItemArray[1];
         pen.Power = Convert.ToInt32( row.ItemArray[2] );
         pen.Speed = Convert.ToInt32( row.ItemArray[3] );
         pen.Frequency = Convert.ToInt32( row.ItemArray[4] );
         _laserImagePens.Update( pen );
      }

      /// <summary>
      /// The text grid is checked first. The image grid is used only when the text grid's
      /// focused-row flag is off or it has no focused row (handle -1).
      /// </summary>
      private void Delete_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         var mainView = TextPens_gridControl.MainView as GridView;
         if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
         {
            if( TextPens_gridControl.FocusedView is GridView view )
            {
               var rowView = view.GetRow( view.FocusedRowHandle );
               var row = ( (DataRowView)rowView ).Row;
               // Deletes by the ID in column 0 and then reloads, so the grid never shows the
               // removed row.
               _laserTextPens.Delete( (long)row.ItemArray[0] );

               GetTextPensFromDb();
            }
         }
         else
         {
            mainView = ImagePens_gridControl.MainView as GridView;
            if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
            {
               if( ImagePens_gridControl.FocusedView is GridView view )
               {
                  var rowView = view.GetRow( view.FocusedRowHandle );
                  var row = ( (DataRowView)rowView ).Row;
                  _laserImagePens.Delete( (long)row.ItemArray[0] );

                  GetImagePensFromDb();
               }
            }
         }
      }

      /// <summary>
      /// Edits through the pen dialog instead of the cell editors. The chosen grid follows the same
      /// rule as Delete.
      /// </summary>
      private void EditPen_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         var mainView = TextPens_gridControl.MainView as GridView;
         if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
         {
            if( TextPens_gridControl.FocusedView is GridView view )
            {
               var focusedRowHandle = view.FocusedRowHandle;
               var rowView = view.GetRow( focusedRowHandle );
               var row = ( (DataRowView)rowView ).Row;
               var laserTextPen = _laserTextPens.Get( (long)row.ItemArray[0] );
               using( var penText = new PenText( laserTextPen ) )
               {
                  if( penText.ShowDialog() == DialogResult.OK )
                  {
                     // The dialog's pen is written back through Update after OK, before the
                     // reload.
                     _laserTextPens.Update( penText.LaserTextPens );
                     GetTextPensFromDb();
                     // Restores the row position, not the pen. For example, if the pen at handle 2
                     // is renamed so it now sorts last, focus stays on handle 2, which is now
                     // another pen.
                     view.FocusedRowHandle = focusedRowHandle;
                  }
               }
            }
         }
         else
         {
            // Image branch, taken only when the text grid is not active.
            mainView = ImagePens_gridControl.MainView as GridView;
            if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
            {
               if( ImagePens_gridControl.FocusedView is GridView view )
               {
                  var focusedRowHandle = view.FocusedRowHandle;
                  var rowView = view.GetRow( focusedRowHandle );
                  var row = ( (DataRowView)rowView ).Row;
                  var imagePen = _laserImagePens.Get( (long)row.ItemArray[0] );
                  using( var penImage = new PenImage( imagePen ) )
                  {
                     if( penImage.ShowDialog() == DialogResult.OK )
                     {
                        _laserImagePens.Update( penImage.LaserImagePen );
                        GetImagePensFromDb();
                        view.FocusedRowHandle = focusedRowHandle;
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// The Leave and Enter handlers toggle the focused-row flag, which also serves as the
      /// active-grid marker read by Delete, Edit and Copy.
      /// </summary>
      private void TextPens_gridControl_Leave( object sender, EventArgs e )
      {
         (TextPens_gridControl.MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = false;
      }

      private void ImagePens_gridControl_Leave( object sender, EventArgs e )
      {
         (ImagePens_gridControl.MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = false;
      }

      private void ImagePens_gridControl_Enter( object sender, EventArgs e )
      {
         (ImagePens_gridControl.MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = true;
      }

      private void TextPens_gridControl_Enter( object sender, EventArgs e )
      {
         (TextPens_gridControl.MainView as GridView).OptionsSelection.EnableAppearanceFocusedRow = true;
      }

      /// <summary>
      /// Rejects a name that another pen already uses. If the match has the row's own ID, the row
      /// was left unrenamed and passes. An invalid row is kept out of the data source, so
      /// RowUpdated does not write it.
      /// </summary>
      private void TextPens_bandedGridView_ValidateRow( object sender, ValidateRowEventArgs e )
      {
         var row = ( (DataRowView)e.Row ).Row;
         var id = row.ItemArray[0];
         var pen = _laserTextPens.GetByName( (string)row.ItemArray[1] );
         if( pen != null && pen.ID != (long)id )
         {
            e.ErrorText = Resources.TheSamePenNameMessage;
            e.Valid = false;
         }
      }

      /// <summary>
      /// Same duplicate-name check against the image pen store.
      /// </summary>
      private void ImagePens_bandedGridView_ValidateRow( object sender, ValidateRowEventArgs e )
      {
         var row = ( (DataRowView)e.Row ).Row;
         var id = row.ItemArray[0];
         var pen = _laserImagePens.GetByName( (string)row.ItemArray[1] );
         if( pen != null && pen.ID != (long)id )
         {
            e.ErrorText = Resources.TheSamePenNameMessage;
            e.Valid = false;
         }
      }

      /// <summary>
      /// Turns off the ribbon's right-click customization menu so users cannot change the ribbon
      /// layout.
      /// </summary>
      private void MenuControl_ShowCustomizationMenu( object sender, RibbonCustomizationMenuEventArgs e )
      {
         e.ShowCustomizationMenu = false;
      }

      /// <summary>
      /// Adds a copy of the focused pen under a new name, then refocuses the original pen.
      /// </summary>
      private void CopyPen_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         var mainView = TextPens_gridControl.MainView as GridView;
         if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
         {
            if( TextPens_gridControl.FocusedView is GridView view )
            {
               var focusedRowHandle = view.FocusedRowHandle;
               var rowView = view.GetRow( focusedRowHandle );
               var row = ( (DataRowView)rowView ).Row;
               var oldId = (long)row.ItemArray[0];
               // The clone gets ID 0 so Add stores it as a separate pen and does not touch the
               // source.
               var laserTextPen = _laserTextPens.Get( oldId ).Clone() as LaserTextPen;
               laserTextPen.ID = 0;
               var copyLaserTextPenName = $"Copy of {laserTextPen.Name}";
               var i = 1;
               var suffix = string.Empty;
               // Tries names until FindByName reports none taken. For a source named "Fine", the
               // order is "Copy of Fine", then "Copy of Fine 1", then "Copy of Fine 2", and so on.
               while( _laserTextPens.FindByName( string.IsNullOrEmpty( suffix ) ? copyLaserTextPenName : $"{copyLaserTextPenName} {suffix}" ) )
                  suffix = Convert.ToString( i++ );

               laserTextPen.Name = string.IsNullOrEmpty( suffix ) ? copyLaserTextPenName : $"{copyLaserTextPenName} {suffix}";
               _laserTextPens.Add( laserTextPen );
               GetTextPensFromDb();

               // After the reload, row handles are renumbered by name order. This scans from
               // handle 0 for the source pen's ID and focuses that row. If the ID is not found,
               // focus stays where the reload left it.
               for( focusedRowHandle = 0; view.IsValidRowHandle( focusedRowHandle ); ++focusedRowHandle )
               {
                  var updatedRowView = view.GetRow( focusedRowHandle );
                  var updatedRow = ( (DataRowView)updatedRowView ).Row;
                  if( (long)updatedRow.ItemArray[0] == oldId )
                  {
                     view.FocusedRowHandle = focusedRowHandle;
                     break;
                  }
               }
            }
         }
         else
         {
            // Image branch of Copy, with the same naming and refocus steps.
            mainView = ImagePens_gridControl.MainView as GridView;
            if( mainView.OptionsSelection.EnableAppearanceFocusedRow && mainView.FocusedRowHandle > -1 )
            {
               if( ImagePens_gridControl.FocusedView is GridView view )
               {
                  var focusedRowHandle = view.FocusedRowHandle;
                  var rowView = view.GetRow( focusedRowHandle );
                  var row = ( (DataRowView)rowView ).Row;
                  var oldId = (long)row.ItemArray[0];
                  var laserImagePen = _laserImagePens.Get( oldId ).Clone() as LaserImagePen;
                  laserImagePen.ID = 0;
                  var copyLaserImagePenName = $"Copy of {laserImagePen.Name}";
                  var i = 1;
                  var suffix = string.Empty;
                  while( _laserImagePens.FindByName( string.IsNullOrEmpty( suffix ) ? copyLaserImagePenName : $"{copyLaserImagePenName} {suffix}" ) )
                     suffix = Convert.ToString( i++ );

                  laserImagePen.Name = string.IsNullOrEmpty( suffix ) ? copyLaserImagePenName : $"{copyLaserImagePenName} {suffix}";
                  _laserImagePens.Add( laserImagePen );
                  GetImagePensFromDb();

                  for( focusedRowHandle = 0; view.IsValidRowHandle( focusedRowHandle ); ++focusedRowHandle )
                  {
                     var updatedRowView = view.GetRow( focusedRowHandle );
                     var updatedRow = ( (DataRowView)updatedRowView ).Row;
                     if( (long)updatedRow.ItemArray[0] == oldId )
                     {
                        view.FocusedRowHandle = focusedRowHandle;
                        break;
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Resets both stores and reloads both grids, whichever grid is active.
      /// </summary>
      private void restoreDefaultPens_ButtonItem_ItemClick( object sender, ItemClickEventArgs e )
      {
         _laserTextPens.RestoreDefaultPens();
         _laserImagePens.RestoreDefaultPens();

         GetTextPensFromDb();
         GetImagePensFromDb();
      }

      /// <summary>
      /// Turns wheel scrolling into row navigation. Each wheel event moves focus by one row.
      /// </summary>
      private void Pens_bandedGridView_MouseWheel( object sender, MouseEventArgs e )
      {
         var view = sender as GridView;

         // Closing the editor first ends any in-place edit before focus leaves the row.
         view.CloseEditor();
         // A negative delta (wheel turned toward the user) moves down one row, a positive delta
         // moves up, and zero does not move.
         if( e.Delta < 0 )
            view.MoveNext();
         else if( e.Delta > 0 )
            view.MovePrev();

         // Marks the event handled so the grid does not also scroll its content.
         DevExpress.Utils.DXMouseEventArgs.GetMouseArgs( e ).Handled = true;
      }
   }
}
