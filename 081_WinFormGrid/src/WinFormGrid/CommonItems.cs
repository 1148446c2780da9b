/*
 * Holds four settable path strings and two fixed folder names, shared through one lazily created
 * instance. Each path string starts empty. Callers get the shared object from GetInstance and then
 * read or assign the strings directly. Nothing checks or combines the values, so whatever is
 * assigned, including null, is kept as given.
 */
using System;

namespace WinFormGrid
{
    internal sealed class CommonItems
    {
        /// <summary>
        /// 提供文件的公共属性与方法!!
        /// </summary>
        private string m_customerHome = string.Empty;
        private string m_acqHome = string.Empty;
        private string m_projectDir = string.Empty;
        private string m_plateLocation = String.Empty;
        /// <summary>
        /// 数据仓库目录名称。
        /// </summary>
        private const string m_studySYSTEM = "system";
        /// <summary>
        /// 数据仓库目录名称。
        /// </summary>
        private const string m_studyMETHODS = "methods";
        /// <summary>
        /// Stays null until the first GetInstance call creates the shared object; objects built
        /// with new do not share its values.
        /// </summary>
        private static CommonItems m_instance = null;
        private static object synLock = new object();
        /// <summary>
        /// 构造函数，默认构造函数
        /// </summary>
        public CommonItems() { }
        /// <summary>
        /// 单实例类的标准实现
        /// </summary>
        /// <returns></returns>
        public static CommonItems GetInstance()
        {
            // The outer check skips the lock once the instance exists. The inner check, inside the
            // lock, stops two threads that both saw null from each creating an instance.
            if (m_instance == null)
            {
                lock (synLock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new CommonItems();
                    }
                }
            }
            return m_instance;
        }

        /// <summary>
        /// This setter and the other three store the value unchanged.
        /// </summary>
        public string customerHome
        {
            get
            {
                return m_customerHome;
            }
            set
            {
                m_customerHome = value;
            }
        }
        public string acqHome
        {
            get
            {
                return m_acqHome;
            }
            set
            {
                m_acqHome = value;
            }
        }
        public string projectDir
        {
            get
            {
                return m_projectDir;
            }
            set
            {
                m_projectDir = value;
            }
        }

        public string plateLocation
        {
            get
            {
                return m_plateLocation;
            }
            set
            {
                m_plateLocation = value;
            }
        }

        /// <summary>
        /// 数仓系统数据目录名称
        /// </summary>
        public string studySYSTEM
        {
            // Returns a constant, so every instance gives the same name.
            get
            {
                return m_studySYSTEM;
            }
        }
        /// <summary>
        /// 数仓系统方法目录
        /// </summary>
        public string studyMETHODS
        {
            get
            {
                return m_studyMETHODS;
            }
        }

    }
}
