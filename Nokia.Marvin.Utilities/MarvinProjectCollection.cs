#region using

using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System;

#endregion

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Marvin project collection type declaration
    /// </summary>
    public class MarvinProjectCollection : List<MarvinProject>
    {
        #region Fields
        /// <summary>
        /// Lists of project names used for classifying names; they are separate from the
        /// MarvinProject items held in the list itself.
        /// </summary>
        Collection<string> drivers;
        Collection<string> core;
        Collection<string> activities;
        Collection<string> ui;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the collection of drivers
        /// </summary>
        public Collection<string> Drivers
        {
            get { return drivers; }
            set { drivers = value; }
        }

        /// <summary>
        /// Gets or sets the collection of core
        /// </summary>
        public Collection<string> Core
        {
            get { return core; }
            set { core = value; }
        }

        /// <summary>
        /// Gets or sets the collection of activities
        /// </summary>
        public Collection<string> Activities
        {
            get { return activities; }
            set { activities = value; }
        }

        /// <summary>
        /// Gets or sets the collection of UI
        /// </summary>
        public Collection<string> UI
        {
            get { return ui; }
            set { ui = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MarvinProjectCollection"/> class.
        /// </summary>
        public MarvinProjectCollection()
        {
            // Every instance, including those made by GetProjectsByType, gets its own fresh copies
            // of these name lists. Names must match exactly, since Contains compares
            // case-sensitively.
            Core = new Collection<string>();
            Core.Add("Nokia.Marvin.Activity");
            Core.Add("Nokia.Marvin.Data");
            Core.Add("Nokia.Marvin.Instrumentation");
            Core.Add("Nokia.Marvin.TestExecutive");
            Core.Add("Nokia.Marvin.TestFrameWork");
            Core.Add("Nokia.Marvin.TestplanEditor");
            Core.Add("Nokia.Marvin.Utilities");

            Drivers = new Collection<string>();
            Drivers.Add("4TE");
            Drivers.Add("Aeroflex302x");
            Drivers.Add("Aeroflex303x");
            Drivers.Add("AgilentZ2049");
            Drivers.Add("AgilentZ2049Relay");
            Drivers.Add("Amfax25456");
            Drivers.Add("BasicUI");
            Drivers.Add("BasicUIRfRelay");
            Drivers.Add("BTBox");
            Drivers.Add("Dct4Flali");
            Drivers.Add("Dct4FAFU");
            Drivers.Add("Dct4RfRelay");
            Drivers.Add("EFlali");
            Drivers.Add("FPS");
            Drivers.Add("FPSFuse");
            Drivers.Add("Keithley2015");
            Drivers.Add("Keithley2306");
            Drivers.Add("LabelPrinter");
            Drivers.Add("NI-DAQ");
            Drivers.Add("NRP-Z");
            Drivers.Add("OrbisBasicUI");
            Drivers.Add("PIDriver");
            Drivers.Add("PkcLanIO");
            Drivers.Add("PPSuM");
            Drivers.Add("Rafla");
            Drivers.Add("RaflaTaHandler");
            Drivers.Add("RemoteInstrument");
            Drivers.Add("RohdeSchwarzCMW500");
            Drivers.Add("TestboxLoopControl");
            Drivers.Add("TestBoxLoopControlBar");
            Drivers.Add("TestFrameworkTADriver");
            Drivers.Add("VisionOVP");
            Drivers.Add("VisionInspectorInterface");

            Activities = new Collection<string>();
            Activities.Add("TpDemoActivity");

            UI = new Collection<string>();
            UI.Add("EventViewer");
            UI.Add("Nokia.Marvin.ActivityTestBench");
            UI.Add("Nokia.Marvin.OfflineConfigEditor");
            UI.Add("Nokia.Marvin.TestExecutionUI");
            UI.Add("Nokia.Marvin.UIComponents");
        }
        #endregion

        /// <summary>
        /// Determines whether [is core] [the specified project name].
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is core] [the specified project name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCore(string projectName)
        {
            // Throws NullReferenceException if Core has been set to null; the same holds for the
            // other Is methods and their lists.
            return Core.Contains(projectName);
        }

        /// <summary>
        /// Determines whether [is activity] [the specified project name].
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is activity] [the specified project name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsActivity(string projectName)
        {
            return Activities.Contains(projectName);
        }

        /// <summary>
        /// Determines whether [is driver] [the specified project name].
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>
        /// 	<c>true</c> if [is driver] [the specified project name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDriver(string projectName)
        {
            return Drivers.Contains(projectName);
        }

        /// <summary>
        /// Determines whether the specified project name is UI
        /// </summary>
        /// <param name="projectName">Name of the project</param>
        /// <returns>True if the project is UI project</returns>
        public bool IsUI(string projectName)
        {
            return UI.Contains(projectName);
        }

        /// <summary>
        /// Gets the type of the project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns></returns>
        public MarvinProjectType GetProjectType(string projectName)
        {
            MarvinProjectType type = MarvinProjectType.Default;

            // Checked in the order Core, Drivers, UI, so a name in several lists takes the first
            // match; a name in none of these three yields Default.
            if (Core.Contains(projectName))
            {
                type = MarvinProjectType.Core;
            }
            else if (Drivers.Contains(projectName))
            {
                type = MarvinProjectType.Drivers;
            }
            else if (UI.Contains(projectName))
            {
                type = MarvinProjectType.UI;
            }            
            return type;
        }

        /// <summary>
        /// Gets the test code coverage by project type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public float GetTestCodeCoverageByProjectType(MarvinProjectType type)
        {
            // Averages coverage over items of the given type, e.g. 0.5 and 0.7 give 1.2 / 2 = 0.6.
            float ret = 0;
            float counter = 0;
            foreach (MarvinProject item in this)
            {
                if (item.ProjectType == type)
                {
                    ret += item.TestCodeCoverage;
                    counter++;
                }
            }
            // With no matching items counter is 0; the ret check skips the division so the result
            // is 0 rather than NaN. A type whose items all have 0 coverage also returns 0.
            if (ret != 0)
                ret = ret / counter;
            return ret;
        }

        /// <summary>
        /// Gets the overall test code coverage.
        /// </summary>
        /// <returns></returns>
        public float GetOverallTestCodeCoverage()
        {
            float ret = 0;
            // Core and Drivers weigh equally whatever their item counts, and a type with no items
            // counts as 0, e.g. Core 0.8 and no drivers give 0.4. Other types are left out.
            ret += GetTestCodeCoverageByProjectType(MarvinProjectType.Core);
            ret += GetTestCodeCoverageByProjectType(MarvinProjectType.Drivers);

            if (ret != 0)
                ret = ret / 2;
            return ret;
        }

        /// <summary>
        /// Gets the projects by type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public MarvinProjectCollection GetProjectsByType(MarvinProjectType type)
        {
            // The result is a new collection but holds the same MarvinProject objects, so changes
            // to an item show in both.
            MarvinProjectCollection list = new MarvinProjectCollection();

            IEnumerable<MarvinProject> q = from project in this.Cast<MarvinProject>()
                                           where project.ProjectType == type
                                           select project;

            list.AddRange(q.ToList<MarvinProject>());

            return list;
        }

        /// <summary>
        /// Gets the <see cref="Nokia.Marvin.Utilities.MarvinProject"/> with the specified key.
        /// </summary>
        public MarvinProject this[string projectName]
        {
            get
            {
                MarvinProject ret = null;

                foreach (MarvinProject item in this)
                {
                    // Exact, case-sensitive match; when names repeat, the first item with the name
                    // wins.
                    if (item.Name == projectName)
                    {
                        ret = item;
                        break;
                    }
                }

                // An unknown name throws KeyNotFoundException rather than returning null.
                if (ret == null)
                    throw new KeyNotFoundException("The key " + projectName + " does not exist");
                 
                return ret;
            }
        }

    }
}
