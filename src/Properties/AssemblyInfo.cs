// log4net reads its loggers from the caller's config file (App.config) on first use.
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
