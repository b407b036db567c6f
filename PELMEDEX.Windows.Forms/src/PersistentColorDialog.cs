using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace PELMEDEX.Windows.Forms
{
    /// <summary>
    /// Wraps the standard colour dialog so that its custom colours survive between uses, through
    /// caller-supplied load and save callbacks.
    /// </summary>
    public class PersistentColorDialog : ColorDialog
    {
        private const char SERIALIZATION_DELIMITER = ',';
        private Func<string> _loadCustomColors;
        private Action<string> _persistCustomColors;

        public Func<string> LoadCustomColors
        {
            get { return _loadCustomColors; }
            set { _loadCustomColors = value; }
        }

        public Action<string> PersistCustomColors
        {
            get { return _persistCustomColors; }
            set { _persistCustomColors = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="PersistentColorDialog"/>
        /// </summary>
        /// <param name="loadCustomColors">A method for deserializing custom colors prior to displaying the dialog</param>
        /// <param name="persistCustomColors">A method for serializing custom colors after the dialog returns</param>
        public PersistentColorDialog(Func<String> loadCustomColors, Action<String> persistCustomColors)
        {
            LoadCustomColors = loadCustomColors;
            PersistCustomColors = persistCustomColors;
        }

        /// <summary>
        /// This hides the base method rather than overriding it. The load and save steps therefore
        /// run only when the call is made through this type, not through a ColorDialog or
        /// CommonDialog reference.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Loading happens before the dialog opens, so the stored colours appear in its custom
            // palette.
            if (LoadCustomColors != null) CustomColors = DeserializeCustomColors(LoadCustomColors());
            var retVal = base.ShowDialog();
            // Saving happens after the dialog closes, whatever the result, so a cancelled dialog
            // still writes the current custom colours back.
            if (PersistCustomColors != null) PersistCustomColors(SerializeCustomColors(CustomColors));
            return retVal;
        }

        /// <summary>
        /// Serializes a series of colors
        /// </summary>
        /// <param name="customColors">An <see cref="IEnumerable&lt;int&gt;"/> for serialization</param>
        /// <returns>A serialized representation of the colorRGB values</returns>
        private static string SerializeCustomColors(IEnumerable<int> customColors)
        {
            // Invariant culture keeps the text identical across locales. For example, the values
            // 255 and 65280 become "255,65280".
            return string.Join(Convert.ToString(SERIALIZATION_DELIMITER),
                                new List<int>(customColors).
                                ConvertAll<string>(i=>i.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        /// <summary>
        /// Deserializes a series of colorRGB values
        /// </summary>
        /// <param name="customColorString">A serialized representation of colorRGB values</param>
        /// <returns>A collection of colorRGB values</returns>
        private static int[] DeserializeCustomColors(string customColorString)
        {
            var listColor = new List<int>();
            // An empty input string splits into one empty item. That item fails to convert and is
            // logged, which leaves an empty colour array.
            foreach (string strColor in customColorString.Split(SERIALIZATION_DELIMITER))
            {
                try
                {
                    // Convert.ToInt32 uses the current culture, while serialising uses the
                    // invariant one.
                    listColor.Add(Convert.ToInt32(strColor));
                }
                catch (FormatException)
                {
                    // A bad entry is skipped rather than aborting the load, so the remaining
                    // colours still come through.
                    TraceTopics.PELMEDEXWindowsForms.note("Failed to convert {} to a custom color", strColor);
                }

            }
            return listColor.ToArray();
        }
    }
}
