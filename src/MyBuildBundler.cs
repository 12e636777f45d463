/*
 * Holds the settings for one bundle: an output file built from a list of input files, with
 * minification options, source-map options and a flag for adding the output to the project. Every
 * property is a plain get/set over a private field, and the field's initializer is its default.
 * The minify property is typed as the empty base class, so a MyBuildBundlerMinifyJavaScript
 * instance can be assigned in its place.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Lanravia
{
    public class MyBuildBundlerMinify
    {
    }

    /// <summary>
    /// Script minification switches. All of them start on except renameLocals.
    /// </summary>
    public class MyBuildBundlerMinifyJavaScript : MyBuildBundlerMinify
    {
        bool _enabled = true;
        bool _renameLocals = false;
        bool _alwaysEscapeNonAscii = true;
        bool _preserveImportantComments = true;
        bool _termSemicolons = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool renameLocals { get { return _renameLocals; } set { _renameLocals = value; } }
        public bool alwaysEscapeNonAscii { get { return _alwaysEscapeNonAscii; } set { _alwaysEscapeNonAscii = value; } }
        public bool preserveImportantComments { get { return _preserveImportantComments; } set { _preserveImportantComments = value; } }
        public bool termSemicolons { get { return _termSemicolons; } set { _termSemicolons = value; } }

    }


    public class MyBuildBundler
    {
        string _outputFileName = string.Empty;
        List<string> _inputFiles = new List<string>();
        /// <summary>
        /// Starts as an empty base instance, so no script options apply until a
        /// MyBuildBundlerMinifyJavaScript is assigned here.
        /// </summary>
        MyBuildBundlerMinify _minify = new MyBuildBundlerMinify();
        bool _includeInProject = false;
        bool _sourceMap = false;
        string _sourceMapRootPath = string.Empty;

        public string outputFileName { get { return _outputFileName; } set { _outputFileName = value; } }
        public List<string> inputFiles { get { return _inputFiles; } set { _inputFiles = value; } }
        public MyBuildBundlerMinify minify { get { return _minify; } set { _minify = value; } }
        public bool includeInProject { get { return _includeInProject; } set { _includeInProject = value; } }
        public bool sourceMap { get { return _sourceMap; } set { _sourceMap = value; } }

        public string sourceMapRootPath { get { return _sourceMapRootPath; } set { _sourceMapRootPath = value; } }
    }
}
