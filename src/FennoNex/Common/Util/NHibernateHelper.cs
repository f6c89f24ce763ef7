/*
 * Keeps one NHibernate session per HTTP request. The session factory is built once from the
 * Configure() settings when the type is first used. GetCurrentSession opens a session lazily and
 * stores it in HttpContext.Items, and CloseSession closes it and removes it. Both methods
 * dereference HttpContext.Current directly, so they need a live request.
 */
using System.Web;
using NHibernate;
using NHibernate.Cfg;

namespace FennoNex.Common.Util
{
    public sealed class NHibernateHelper
    {
        private const string CurrentSessionKey = "nhibernate.current_session";
        private static readonly ISessionFactory sessionFactory;

        static NHibernateHelper()
        {
            // If configuration fails, the static constructor throws TypeInitializationException,
            // and every later use of this class fails the same way.
            sessionFactory = new Configuration().Configure().BuildSessionFactory();
        }

        public static ISession GetCurrentSession()
        {
            HttpContext context = HttpContext.Current;
            ISession currentSession = context.Items[CurrentSessionKey] as ISession;

            if (currentSession == null)
            {
                currentSession = sessionFactory.OpenSession();
                // Storing the session in Items lets later calls within the same request reuse it.
                context.Items[CurrentSessionKey] = currentSession;
            }

            return currentSession;
        }
        /// <summary>
        /// session close
        /// </summary>
        public static void CloseSession()
        {
            HttpContext context = HttpContext.Current;
            ISession currentSession = context.Items[CurrentSessionKey] as ISession;

            if (currentSession == null)
            {
                return;
            }

            currentSession.Close();
            // Removing the key lets a later GetCurrentSession in the same request open a fresh
            // session instead of returning the closed one.
            context.Items.Remove(CurrentSessionKey);
        }

        public static void CloseSessionFactory()
        {
            if (sessionFactory != null)
            {
                sessionFactory.Close();
            }
        }
    }
}
