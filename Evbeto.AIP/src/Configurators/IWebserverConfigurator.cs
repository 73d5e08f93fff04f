/*
 * Configures a device that hosts a web server: web configuration, date and time, users, its SIP
 * server, service restarts and ping requests. Events signal changes to the configuration and
 * users, ping responses and readiness.
 */
using System;
using System.Collections.Generic;
using Evbeto.AIP.Web;

namespace Evbeto.AIP.Configurators
{
    public interface IWebserverConfigurator : IConfigurator, 
                                              IHaveSupport<WebserverFeatures>,
                                              IConfigurableAudioSourceConnection
    {
        event EventHandler WebConfigurationChanged;
        event EventHandler UsersChanged;
        event PingEventHandler PingResponse;
        event EventHandler WebserverReadyChanged;

        bool WebserverReady { get; }
        bool AuthEnabled { get; }
        bool SSLEnabled { get; }
        DateTime DateTime { get; }

        IEnumerable<User> Users { get; }

        ISipServer SipServer { get; }

        bool SetWebConfiguration(IWebConfiguration config);
        bool SetDateTime(DateTime dateTime);
        void CreateUser(string user, string password);
        bool DeleteUser(string user);

        void RestartService();

        int SendPingRequest(TimeSpan timeout);

        /// <summary>
        /// The new modifier hides the SetConnection inherited from
        /// IConfigurableAudioSourceConnection; since the signatures match, one public
        /// implementation satisfies both.
        /// </summary>
        new void SetConnection(IAudioSourceDeviceConnection connection);
    }
}
