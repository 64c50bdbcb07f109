/*
 * Starts, stops and restarts Windows services through ServiceController, blocking until the
 * requested status is reached or the timeout runs out, and lists or finds installed services by
 * name. Each control method opens its own controller, disposes it when done and rethrows any
 * failure as a plain System.Exception carrying the original message. The start mode is read and
 * changed through the WMI Win32_Service object for the named service.
 */
using System;
using System.ServiceProcess;

namespace ZallaFen
{
    public class SDServices
    {


        public static void StartService(string serviceName, int timeoutMilliseconds)
        {
            // The using statement covers the whole try/catch, so the controller is disposed after
            // the wrapped exception leaves the catch.
            using (ServiceController service = new ServiceController(serviceName))
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                service.Start();
                // WaitForStatus blocks until the service reports Running; if the timeout passes
                // first it throws System.ServiceProcess.TimeoutException, which the catch rewraps.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch (Exception ex)
            {
                // Only the message and the caught exception's InnerException are passed on, so
                // callers catch System.Exception rather than the original type.
                throw new System.Exception(ex.Message,ex.InnerException);
            }
        }

        public static void StartService(string serviceName, string[] startArgs, int timeoutMilliseconds)
        {
            using (ServiceController service = new ServiceController(serviceName))
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                // The arguments go to the service's start routine; the wait afterwards is the same
                // as in the overload without arguments.
                service.Start(startArgs);
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }

        public static void StopService(string serviceName, int timeoutMilliseconds)
        {
            using (ServiceController service = new ServiceController(serviceName))
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);


                // Stop is called only when the service is not already stopped, so stopping a
                // stopped service returns at once without waiting.
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message, ex.InnerException);
            }
            
        }

        public static void RestartService(string serviceName, int timeoutMilliseconds)
        {
            using (ServiceController service = new ServiceController(serviceName))
            try
            {
                // The tick count is taken before stopping so the time spent on the stop can be
                // deducted from the single overall budget.
                int millisec1 = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                int millisec2 = Environment.TickCount;
                // The start gets whatever is left: with 30000 ms given and a stop that took 12000
                // ms, the wait for Running is limited to 18000 ms.
                timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch (Exception ex)
            {
                throw new System.Exception(ex.Message, ex.InnerException);
            }
            
        }

        public static ServiceController[] GetServices()
        {
            return ServiceController.GetServices();
        }

        public static ServiceController SearchService(string sServiceStartsWith)
        {
            ServiceController[] scServices;
            scServices = ServiceController.GetServices();

            foreach (ServiceController scTemp in scServices)
            {
                // Returns the first service, in the order GetServices lists them, whose service
                // name or display name begins with the given text; the comparison is
                // case-sensitive, and an empty prefix matches the first service listed.
                if (scTemp.ServiceName.StartsWith(sServiceStartsWith) || scTemp.DisplayName.StartsWith(sServiceStartsWith))
                    return scTemp;
            }
            return null;
        }

        public static bool IsServiceInstalled(string serviceName)
        {
            // get list of Windows services
            ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();

            // try to find service name
            foreach (ServiceController service in services)
            {
                // Only the exact, case-sensitive service name is compared; display names are not
                // checked.
                if (service.ServiceName == serviceName)
                    return true;
            }
            return false;
        }

        public static System.ServiceProcess.ServiceStartMode GetStartMode(System.ServiceProcess.ServiceController service)
        {
            // The WMI object path selects the Win32_Service instance by its key property Name,
            // which is the service name rather than the display name.
            string path = "Win32_Service.Name='" + service.ServiceName + "'";

            System.Management.ManagementPath p = new System.Management.ManagementPath(path);
            System.Management.ManagementObject ManagementObj = new System.Management.ManagementObject(p);
            string startMode = ManagementObj["StartMode"].ToString();
            ManagementObj.Dispose();
            // WMI reads the automatic mode back as "Auto", while ChangeStartMode takes "Automatic".
            switch (startMode)
            {
                case "Auto":
                    return ServiceStartMode.Automatic;
                case "Manual":
                    return ServiceStartMode.Manual;
            }
            // Any string other than Auto or Manual, including Disabled, maps to Disabled.
            return ServiceStartMode.Disabled;
        }

        public static void SetStartMode(System.ServiceProcess.ServiceController service, ServiceStartMode mode)
        {
            string path = "Win32_Service.Name='" + service.ServiceName + "'";

            System.Management.ManagementPath p = new System.Management.ManagementPath(path);
            System.Management.ManagementObject ManagementObj = new System.Management.ManagementObject(p);
            object[] args = new object[1];
            string sMode = "";
            // The enum is translated to the strings the WMI ChangeStartMode method takes as its
            // single argument.
            switch (mode)
            {
                case ServiceStartMode.Manual:
                    sMode = "Manual";
                    break;
                case ServiceStartMode.Automatic:
                    sMode = "Automatic";
                    break;
                case ServiceStartMode.Disabled:
                    sMode = "Disabled";
                    break;
            }

            args[0] = sMode;

            // A rejected change, for example for missing rights, comes back as a non-zero code.
            uint iResult = Convert.ToUInt32(ManagementObj.InvokeMethod("ChangeStartMode", args));
            ManagementObj.Dispose();
            // ChangeStartMode returns zero on success; any other return value is thrown with the
            // requested mode and the code in the message.
            if (iResult != 0)
            {
                throw new System.Exception("ChangeStartMode " + sMode + ": " + iResult.ToString());
            }
        }

    }
}
