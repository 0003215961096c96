/*
 * Stores laser pens in native database tables, one table per pen kind, behind a generic interface.
 * LaserPens<T> builds the settings columns every pen shares, appends the kind's own columns, and
 * hands them all to a NativeTable. Rows come back through a per-kind readRow function that builds
 * a pen from a record set and a row index. Open must succeed before any query, because the table's
 * queries run on the database that Open links. Pens are found again by name, both to learn a new
 * pen's ID and to choose unused names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A stored list of laser pens of one kind, as the pen management dialogs use it.
    /// </summary>
    public interface ILaserPens<T>
    {
        bool Open(bool reopen);
        DataSet GetDataSetSortedByName();
        List<T> GetList();
        T Get(long id);
        T GetByName(string name);
        /// <summary>
        /// True when some pen of the kind has that name.
        /// </summary>
        bool FindByName(string name);
        bool Add(T pen);
        bool Update(T pen);
        bool Delete(long id);
        void RestoreDefaultPens();
        string GetNextName();
    }

    public interface ILaserTextPens : ILaserPens<LaserTextPen>
    {
    }

    public interface ILaserImagePens : ILaserPens<LaserImagePen>
    {
    }

    public static partial class DA
    {
        #region Laser pens

        /// <summary>
        /// One laser pen table; each instance opens its own view of it.
        /// </summary>
        public abstract class LaserPens<T> : ILaserPens<T> where T : LaserPenBase, new()
        {
            /// <summary>
            /// Built at construction with fixed columns, and unusable until Open has linked it to
            /// the database.
            /// </summary>
            private readonly NativeTable _table;
            /// <summary>
            /// Supplied by each subclass; it builds one pen from row i of a record set.
            /// </summary>
            private readonly Func<CardRecordSet, int, T> _readRow;

            internal LaserPens(string tableName, Func<CardRecordSet, int, T> readRow, params object[] ownColumns)
            {
                // Name/type pairs with ID first, because NativeTable treats the first column as
                // the key.
                List<object> columns = new List<object>
                {
                    "ID", DataFieldType.Number64,
                    "Name", DataFieldType.Text,
                    "Power", DataFieldType.Number64,
                    "Speed", DataFieldType.Number64,
                    "Frequency", DataFieldType.Number64,
                    "PulseLength", DataFieldType.Number64,
                    "FirstPulse", DataFieldType.Number64,
                    "JumpSpeed", DataFieldType.Number64,
                    "LoopCount", DataFieldType.Number64,
                    "JumpDelay", DataFieldType.Number64,
                    "MarkDelay", DataFieldType.Number64,
                    "PolyDelay", DataFieldType.Number64,
                    "LaserOnDelay", DataFieldType.Number64,
                    "LaserOffDelay", DataFieldType.Number64,
                };
                // The kind's own columns go after the shared ones and must also come as name/type
                // pairs, since NativeTable pairs arguments two at a time.
                columns.AddRange(ownColumns);
                _table = new NativeTable(tableName, columns.ToArray());
                _readRow = readRow;
            }

            /// <summary>
            /// Opens the table on the native database (again when reopen is set); false when it
            /// can't be reached.
            /// </summary>
            public bool Open(bool reopen)
            {
                try
                {
                    // An open table is kept unless reopen is asked for; otherwise Open rebuilds
                    // it. Any exception from opening is logged and reported as false.
                    return (_table.IsOpen && !reopen) || _table.Open();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException("ELBETO.AsureID.AppData.DA.LaserPens", System.Diagnostics.TraceEventType.Error, ex);
                    return false;
                }
            }

            /// <summary>
            /// Every pen row by name; the columns start ID, Name, Power, Speed, Frequency.
            /// </summary>
            public DataSet GetDataSetSortedByName()
            {
                return _table.Query("Name").CardDataSet;
            }

            public List<T> GetList()
            {
                CardRecordSet cardRecordSet = _table.Query("Name");
                // The lambda captures the record set, so readRow reads row i of this query's
                // result, in Name order.
                return ReadRows(cardRecordSet, i => _readRow(cardRecordSet, i));
            }

            private T FindFirst(string column, object value)
            {
                CardRecordSet cardRecordSet = _table.Find(column, value);
                // Find reads the binary columns too. First gives null when no row matches.
                return First(ReadRows(cardRecordSet, i => _readRow(cardRecordSet, i)));
            }

            public T Get(long id)
            {
                return FindFirst("ID", id);
            }

            public T GetByName(string name)
            {
                return FindFirst("Name", name);
            }

            public bool FindByName(string name)
            {
                return GetByName(name) != null;
            }

            /// <summary>
            /// Adds the pen; its ID is set to the one the database gave it.
            /// </summary>
            public bool Add(T pen)
            {
                // When the row can't be added, pen.ID is left untouched.
                if (!_table.Add(pen.Values()))
                    return false;
                // Adding returns only success, so the new ID is read back by looking the pen up by
                // its name.
                pen.ID = GetByName(pen.Name).ID;
                return true;
            }

            public bool Update(T pen)
            {
                return _table.Update(pen.ID, pen.Values());
            }

            public bool Delete(long id)
            {
                return _table.Delete("ID", id);
            }

            /// <summary>
            /// Puts the default pen (the engineering defaults, under the default name) back, adding
            /// it when it is gone; other pens stay.
            /// </summary>
            public void RestoreDefaultPens()
            {
                T pen = new T();
                // A new T carries the default name, so this finds the stored default pen if there
                // is one.
                T stored = GetByName(pen.Name);
                if (stored == null)
                {
                    Add(pen);
                }
                else
                {
                    // Copying the stored ID makes Update overwrite that row rather than adding a
                    // second default pen.
                    pen.ID = stored.ID;
                    Update(pen);
                }
            }

            /// <summary>
            /// The default pen name, or the first of "name 1", "name 2"... not in use.
            /// </summary>
            public string GetNextName()
            {
                string name = new T().Name;
                string next = name;
                // Each test is one database lookup. Example: with default name N, if N and "N 1"
                // are both in use, the loop tries N, "N 1", then "N 2", and returns "N 2".
                for (int i = 1; FindByName(next); i++)
                    next = name + " " + i;
                return next;
            }
        }

        public class LaserTextPens : LaserPens<LaserTextPen>, ILaserTextPens
        {
            /// <summary>
            /// Six text-pen columns follow the shared ones; each row is read back by the
            /// LaserTextPen constructor.
            /// </summary>
            public LaserTextPens() : base("LaserTextPens", (cardRecordSet, i) => new LaserTextPen(cardRecordSet, i),
                "BeamComp", DataFieldType.Text,
                "CharSpacing", DataFieldType.Text,
                "HatchDistance", DataFieldType.Text,
                "HatchStyle", DataFieldType.Number64,
                "MarkContour", DataFieldType.Bool,
                "MarkHatch", DataFieldType.Bool)
            {
            }
        }

        public class LaserImagePens : LaserPens<LaserImagePen>, ILaserImagePens
        {
            /// <summary>
            /// Thirteen image-pen columns follow the shared ones, among them six pixel-map zones;
            /// each row is read back by the LaserImagePen constructor.
            /// </summary>
            public LaserImagePens() : base("LaserImagePens", (cardRecordSet, i) => new LaserImagePen(cardRecordSet, i),
                "Brightness", DataFieldType.Text,
                "Intensity", DataFieldType.Text,
                "Ditherstep", DataFieldType.Text,
                "ImageMode", DataFieldType.Number64,
                "ScanDirection", DataFieldType.Number64,
                "Bidirectional", DataFieldType.Bool,
                "InvertImage", DataFieldType.Bool,
                "PixelMapZone0", DataFieldType.Number64,
                "PixelMapZone1", DataFieldType.Number64,
                "PixelMapZone2", DataFieldType.Number64,
                "PixelMapZone3", DataFieldType.Number64,
                "PixelMapZone4", DataFieldType.Number64,
                "PixelMapZone5", DataFieldType.Number64)
            {
            }
        }

        #endregion
    }
}
