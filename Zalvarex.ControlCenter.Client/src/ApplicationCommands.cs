/*
 * Supplies the client's ribbon commands as static, lazily built single instances. Each public
 * property checks its private static field, constructs a RibbonCommand on the first read and
 * returns that same object on every later read, so any code that reads, say,
 * ApplicationCommands.Login gets one shared instance. Every command is created with its property
 * name as identifier and typeof(Ribbon) as the type argument. Most also get a label and tooltip
 * from Resources plus a 32-pixel and a 16-pixel image path. No other state is kept, and the
 * properties may be read in any order.
 */
namespace Zalvarex.ControlCenter.Client {

    using System.Windows.Input;
    using QuaneniaSoftware.Windows.Controls.Ribbon.Input;
    using QuaneniaSoftware.Windows.Controls.Ribbon;
    using Zalvarex.ControlCenter.Client.Properties;

    /// <summary>
    /// All members are static, so callers use the type name directly and no instance is ever
    /// needed.
    /// </summary>
    public class ApplicationCommands {
        /// <summary>
        /// Backing fields, one per property. Each stays null until its getter first runs, then
        /// holds the cached command; nothing else in the class assigns them.
        /// </summary>
        private static RibbonCommand applicationExit;
        private static RibbonCommand applicationOptions;
        private static RibbonCommand login;
        private static RibbonCommand logout;
        private static RibbonCommand saveServerLogfile;
        private static RibbonCommand saveClientLogfile;
        private static RibbonCommand showNavigationBar;
        private static RibbonCommand showProperties;
        private static RibbonCommand showInfo;
        private static RibbonCommand showHelp;
        private static RibbonCommand showUserInfo;
        private static RibbonCommand showPrivileges;
        private static RibbonCommand showLicenses;
        private static RibbonCommand showTimezoneInfo;

        /// <summary>
        /// The two ribbon-state commands pass null for both image paths, so they carry a label and
        /// tooltip but no artwork.
        /// </summary>
        private static RibbonCommand minimizeRibbon;
        private static RibbonCommand maximizeRibbon;

        /// <summary>
        /// Pattern shared by every getter below: test the field for null, build the command once,
        /// return the cached value. The image arguments come large first, then small, here the 32-
        /// and 16-pixel exit icons.
        /// </summary>
        public static RibbonCommand ApplicationExit {
            get {
                if (applicationExit == null)
                    applicationExit = 
                        new RibbonCommand(
                            "ApplicationExit", 
                            typeof(Ribbon), 
                            Resources.CommandLabelApplicationExit, 
                            "/Images/exit_32.png", 
                            "/Images/exit_16.png", 
                            Resources.CommandToolTipApplicationExit
                    );
                // Later reads skip construction and return this same object, so resource lookups
                // for the label and tooltip happen only on the first read.
                return applicationExit;
            }
        }

        /// <summary>
        /// Uses the same gear images as ShowProperties, so the two commands differ only in
        /// identifier, label and tooltip text.
        /// </summary>
        public static RibbonCommand ApplicationOptions {
            get {
                if (applicationOptions == null)
                    applicationOptions = 
                        new RibbonCommand(
                            "ApplicationOptions", 
                            typeof(Ribbon), 
                            Resources.CommandLabelApplicationOptions, 
                            "/Images/gear_32.png", 
                            "/Images/gear_16.png", 
                            Resources.CommandToolTipApplicationOptions
                    );
                return applicationOptions;
            }
        }

        /// <summary>
        /// Login and Logout share the id card artwork; the logout pair uses the _delete variant of
        /// the same picture.
        /// </summary>
        public static RibbonCommand Login {
            get {
                if (login == null)
                    login = 
                        new RibbonCommand(
                            "Login", 
                            typeof(Ribbon), 
                            Resources.CommandLabelLogin, 
                            "/Images/id_card_32.png", 
                            "/Images/id_card_16.png", 
                            Resources.CommandToolTipLogin
                    );
                return login;
            }
        }

        /// <summary>
        /// Identifier "Logout" with the id_card_delete images; label and tooltip come from the
        /// matching Resources entries.
        /// </summary>
        public static RibbonCommand Logout {
            get {
                if (logout == null)
                    logout = 
                        new RibbonCommand(
                            "Logout", 
                            typeof(Ribbon), 
                            Resources.CommandLabelLogout, 
                            "/Images/id_card_delete_32.png", 
                            "/Images/id_card_delete_16.png", 
                            Resources.CommandToolTipLogout
                    );
                return logout;
            }
        }

        /// <summary>
        /// From here on the label resource is named without the Label infix
        /// (CommandSaveServerLogfile), while the tooltip keeps the CommandToolTip prefix.
        /// </summary>
        public static RibbonCommand SaveServerLogfile {
            get {
                if (saveServerLogfile == null)
                    saveServerLogfile = 
                        new RibbonCommand(
                            "SaveServerLogfile", 
                            typeof(Ribbon), 
                            Resources.CommandSaveServerLogfile, 
                            "/Images/server_to_client_32.png", 
                            "/Images/server_to_client_16.png", 
                            Resources.CommandToolTipSaveServerLogfile
                    );
                return saveServerLogfile;
            }
        }

        /// <summary>
        /// Same construction as SaveServerLogfile, but with the scroll_view images and the
        /// client-side label and tooltip resources.
        /// </summary>
        public static RibbonCommand SaveClientLogfile {
            get {
                if (saveClientLogfile == null)
                    saveClientLogfile = 
                        new RibbonCommand(
                            "SaveClientLogfile", 
                            typeof(Ribbon), 
                            Resources.CommandSaveClientLogfile, 
                            "/Images/scroll_view_32.png", 
                            "/Images/scroll_view_16.png", 
                            Resources.CommandToolTipSaveClientLogfile
                    );
                return saveClientLogfile;
            }
        }

        /// <summary>
        /// Identifier "ShowNavigationBar" with the compass images.
        /// </summary>
        public static RibbonCommand ShowNavigationBar {
            get {
                if (showNavigationBar == null)
                    showNavigationBar = 
                        new RibbonCommand(
                            "ShowNavigationBar", 
                            typeof(Ribbon), 
                            Resources.CommandShowNavigationBar, 
                            "/Images/compass_32.png", 
                            "/Images/compass_16.png", 
                            Resources.CommandToolTipShowNavigationBar
                    );
                return showNavigationBar;
            }
        }

        /// <summary>
        /// Reuses the gear images also used by ApplicationOptions.
        /// </summary>
        public static RibbonCommand ShowProperties {
            get {
                if (showProperties == null)
                    showProperties = 
                        new RibbonCommand(
                            "ShowProperties", 
                            typeof(Ribbon), 
                            Resources.CommandShowProperties, 
                            "/Images/gear_32.png", 
                            "/Images/gear_16.png", 
                            Resources.CommandToolTipShowProperties
                    );
                return showProperties;
            }
        }

        /// <summary>
        /// Identifier "ShowInfo" with the about images.
        /// </summary>
        public static RibbonCommand ShowInfo {
            get {
                if (showInfo == null)
                    showInfo = 
                        new RibbonCommand(
                            "ShowInfo", 
                            typeof(Ribbon), 
                            Resources.CommandShowInfo, 
                            "/Images/about_32.png", 
                            "/Images/about_16.png", 
                            Resources.CommandToolTipShowInfo
                    );
                return showInfo;
            }
        }

        /// <summary>
        /// Identifier "ShowHelp" with the help images.
        /// </summary>
        public static RibbonCommand ShowHelp {
            get {
                if (showHelp == null)
                    showHelp = 
                        new RibbonCommand(
                            "ShowHelp", 
                            typeof(Ribbon), 
                            Resources.CommandShowHelp, 
                             "/Images/help_32.png", 
                             "/Images/help_16.png", 
                            Resources.CommandToolTipShowHelp
                    );
                return showHelp;
            }
        }

        /// <summary>
        /// This getter and the next three use the two-argument constructor: only the identifier and
        /// the Ribbon type are passed, with no label, images or tooltip.
        /// </summary>
        public static RibbonCommand ShowUserInfo {
            get {
                if (showUserInfo == null)
                    showUserInfo =
                        new RibbonCommand(
                            "ShowUserInfo",
                            typeof(Ribbon)
                    );
                return showUserInfo;
            }
        }

        /// <summary>
        /// Two-argument construction as in ShowUserInfo; only the identifier differs.
        /// </summary>
        public static RibbonCommand ShowPrivileges {
            get {
                if (showPrivileges == null)
                    showPrivileges =
                        new RibbonCommand(
                            "ShowPrivileges",
                            typeof(Ribbon)
                    );
                return showPrivileges;
            }
        }

        /// <summary>
        /// Two-argument construction; identifier "ShowLicenses".
        /// </summary>
        public static RibbonCommand ShowLicenses {
            get {
                if (showLicenses == null)
                    showLicenses =
                        new RibbonCommand(
                            "ShowLicenses",
                            typeof(Ribbon)
                    );
                return showLicenses;
            }
        }

        /// <summary>
        /// Two-argument construction; identifier "ShowTimezoneInfo".
        /// </summary>
        public static RibbonCommand ShowTimezoneInfo {
            get {
                if (showTimezoneInfo == null)
                    showTimezoneInfo =
                        new RibbonCommand(
                            "ShowTimezoneInfo",
                            typeof(Ribbon)
                    );
                return showTimezoneInfo;
            }
        }

        /// <summary>
        /// Pairs with MaximizeRibbon below. Both take their label and tooltip from Resources and
        /// pass null for both images.
        /// </summary>
        public static RibbonCommand MinimizeRibbon {
            get {
                if (minimizeRibbon == null)
                    minimizeRibbon = 
                        new RibbonCommand(
                            "MinimizeRibbon", 
                            typeof(Ribbon), 
                            Resources.CommandLabelMinimizeRibbon, 
                            null, 
                            null, 
                            Resources.CommandToolTipMinimizeRibbon
                    );
                return minimizeRibbon;
            }
        }

        /// <summary>
        /// Same shape as MinimizeRibbon, with the maximize label and tooltip resources.
        /// </summary>
        public static RibbonCommand MaximizeRibbon {
            get {
                if (maximizeRibbon == null)
                    maximizeRibbon = 
                        new RibbonCommand(
                            "MaximizeRibbon", 
                            typeof(Ribbon),
                            Resources.CommandLabelMaximizeRibbon, 
                            null, 
                            null, 
                            Resources.CommandToolTipMaximizeRibbon
                    );
                return maximizeRibbon;
            }
        }
    }
}
