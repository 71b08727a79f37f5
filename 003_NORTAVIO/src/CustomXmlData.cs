/*
 * Carries three free-text values in a Native_NORTAVIO_CustomXmlData record that other library code
 * hands to the native side: a program name, a program version and a comment. Each getter and
 * setter reads or writes one field of that record directly, with no checks. The default
 * constructor empties all three through clear, while the three-argument constructor stores its
 * arguments exactly as given.
 */
using System;

namespace NORTAVIO
{
    // ----------------------------
    // class CustomXmlData
    // ----------------------------

    public class CustomXmlData
    {
        /// <summary>
        /// Both constructors write all three string fields of this record, so an instance never
        /// exposes fields left at their initial values.
        /// </summary>
        internal Native_NORTAVIO_CustomXmlData internalCustomXmlData;

        /// <summary>
        /// Returns the program name using the instance.
        /// </summary>
        /// <returns>The program name.</returns>
        public System.String programName()
        {
            return internalCustomXmlData.m_programName;
        }

        /// <summary>
        /// Set the program name using the instance.
        /// </summary>
        /// <param name="programName">The program name.</param>
        public void setProgramName(System.String programName)
        {
            internalCustomXmlData.m_programName = programName;
        }

        /// <summary>
        /// Returns the program version using the instance.
        /// </summary>
        /// <returns>The program version.</returns>
        public System.String programVersion()
        {
            return internalCustomXmlData.m_programVersion;
        }

        /// <summary>
        /// Set the program version using the instance.
        /// </summary>
        /// <param name="programVersion">The program version.</param>
        public void setProgramVersion(System.String programVersion)
        {
            internalCustomXmlData.m_programVersion = programVersion;
        }

        /// <summary>
        /// Returns the comment using the instance.
        /// </summary>
        /// <returns>The comment.</returns>
        public System.String comment()
        {
            return internalCustomXmlData.m_comment;
        }

        /// <summary>
        /// Set the comment using the instance.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public void setComment(System.String comment)
        {
            internalCustomXmlData.m_comment = comment;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomXmlData()
        {
            // The default is empty strings rather than null, so programName, programVersion and
            // comment return "" on a new instance.
            clear();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="programName">The program name.</param>
        /// <param name="programVersion">The program version.</param>
        /// <param name="comment">The comment.</param>
        public CustomXmlData(System.String programName, System.String programVersion, System.String comment)
        {
            // There is no null check: a null argument is stored as null, unlike the default
            // constructor. Getters can therefore return null only after this constructor or a
            // setter received null.
            setProgramName(programName);
            setProgramVersion(programVersion);
            setComment(comment);
        }

        /// <summary>
        /// Clear the data.
        /// </summary>
        public void clear()
        {
            internalCustomXmlData.m_programName = "";
            internalCustomXmlData.m_programVersion = "";
            internalCustomXmlData.m_comment = "";
        }
    }
}
