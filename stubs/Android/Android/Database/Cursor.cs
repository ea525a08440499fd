// Part of the Android stand-in: Android.Database.ICursor and the one-row cursor the content resolver answers with.
using System;

namespace Android.Database
{
    public interface ICursor : Android.Runtime.IJavaObject
    {
        void Close();
        int GetColumnIndex(string columnName);
        double GetDouble(int columnIndex);
        long GetLong(int columnIndex);
        bool MoveToFirst();
    }

    sealed class Cursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly object[] row;

        internal Cursor(string[] columns, object[] row)
        {
            this.columns = columns;
            this.row = row;
        }

        /// <summary>
        /// Close does nothing here, unlike Android, which releases the cursor's resources.
        /// </summary>
        public void Close() { }
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public double GetDouble(int columnIndex) => Convert.ToDouble(row[columnIndex]);
        public long GetLong(int columnIndex) => Convert.ToInt64(row[columnIndex]);
        public bool MoveToFirst() => row != null;
    }
}
