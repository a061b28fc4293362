/*
 * Feeds a ListView from two parallel string arrays, showing entry i of each as the two labels of
 * row i. Count and the indexer use only the first array, so the second must be at least as long or
 * GetView fails on the index. GetView reuses a recycled row through the holder kept in its Tag and
 * inflates a new row only when there is none.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views; 
using Android.Widget;


namespace TrakkerAndroid
{
    public class ListItem2FiedAdapter : BaseAdapter<String>
    {
        private String[] c_strField1;
        private String[] c_strField2;
        Activity context;

        public ListItem2FiedAdapter(Activity context,String[] p_strField1, String[] p_strField2)
        {
            this.context = context;
            c_strField1 = p_strField1;
            c_strField2 = p_strField2;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override String this[int position] {  get { return c_strField1[position]; }}

        public override int Count { get { return c_strField1.Length; } }


        /// <summary>
        /// Android passes a recycled row as convertView; its Tag holder avoids repeated
        /// FindViewById lookups, and a view without one is replaced by a freshly inflated row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolderItem holder = null;
            View view = convertView;
            if (view != null)
                holder = view.Tag as ViewHolderItem;

            if (holder == null)
            {
                holder = new ViewHolderItem();
                view = context.LayoutInflater.Inflate(Resource.Layout.ListItem2Fields, null);
                holder.lbl1 = view.FindViewById<TextView>(Resource.Id.ListItem2Files_lbl1);
                holder.lbl2 = view.FindViewById<TextView>(Resource.Id.ListItem2Files_lbl2);
                view.Tag = holder;
            }
            // fill in your items
            holder.lbl1.Text = c_strField1[position];
            holder.lbl2.Text = c_strField2[position];

            return view;
        }
        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
        /// </summary>
        class ViewHolderItem : Java.Lang.Object
        {
            public TextView lbl1 { get; set; }
            public TextView lbl2 { get; set; }
        }

    }
}
