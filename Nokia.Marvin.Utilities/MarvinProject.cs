namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Marvin project type declaration
    /// </summary>
    public class MarvinProject
    {
        #region Fields
        string name;
        MarvinProjectType projectType;
        float testCodeCoverage;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the project
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// gets or sets the type of the project
        /// </summary>
        public MarvinProjectType ProjectType
        {
            get { return projectType; }
            set { projectType = value; }
        }

        /// <summary>
        /// Gets or sets the test code coverage. [0..1]
        /// </summary>
        public float TestCodeCoverage
        {
            get { return testCodeCoverage; }
            // The setter stores any value unchanged; keeping it within 0..1 is left to callers,
            // and the averages in MarvinProjectCollection take it as given.
            set { testCodeCoverage = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MarvinProject"/> class.
        /// </summary>
        public MarvinProject()
        {
            // Name starts as empty rather than null, so lookups by name compare against a string.
            ProjectType = MarvinProjectType.Default;
            TestCodeCoverage = 0;
            Name = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarvinProject"/> class.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="projectType">Type of the project.</param>
        /// <param name="coverage">The coverage.</param>
        public MarvinProject(string projectName, MarvinProjectType projectType, float coverage)
            : this()
        {
            // Overwrites every default set by this(), so a null projectName gives a null Name.
            Name = projectName;
            ProjectType = projectType;
            TestCodeCoverage = coverage;

        }
        #endregion

    }
}
