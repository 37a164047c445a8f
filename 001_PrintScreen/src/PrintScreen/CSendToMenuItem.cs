/*
 * Builds a Windows Forms submenu in which each entry pairs a display name and bitmap with a native
 * shell item ID list, and forwards clicks on those entries to native code. The constructor
 * allocates a native controller through Module1 and keeps its pointer in m_pWrap, and entries are
 * added through AddItem. Each entry's MergeIndex equals its position in m_pItems, which is how
 * CustomClickItem finds its pidl again. On a click, this item's own Click event is raised with a
 * fresh SendToClickEventArgs so handlers can supply file names, and each name is then passed with
 * the pidl to the controller.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrintScreen
{
    #region Internal Classes

    #region Class : CSendToMenuItem

    /// <summary>
    /// Holds the data for one submenu entry; each instance lives in SendToMenuItem.m_pItems at the
    /// index stored in its entry's MergeIndex.
    /// </summary>
    internal class CSendToMenuItem
    {
        /// <summary>
        /// Native item ID list pointer, passed unchanged to the native call when the entry is
        /// clicked.
        /// </summary>
        public unsafe _ITEMIDLIST* m_pidl;
        public Bitmap m_pbmpNormal;

        public CSendToMenuItem()
        {
        }
    }

    #endregion

    #endregion

    #region Public Classes

    #region Class : SendToClickEventArgs

    /// <summary>
    /// Carries the file names that Click handlers supply; it starts empty, so a handler that adds
    /// nothing means no file is sent.
    /// </summary>
    public class SendToClickEventArgs : EventArgs
    {
        protected ArrayList m_strFileNames;

        public SendToClickEventArgs()
            : base()
        {
            m_strFileNames = new ArrayList();
        }

        /// <summary>
        /// Setting FileName replaces any earlier names with this single one, whereas AddFileName
        /// appends and keeps duplicates.
        /// </summary>
        public string FileName { set { m_strFileNames.Clear(); m_strFileNames.Add(value); } }
        public void AddFileName(string str)
        {
            m_strFileNames.Add(str);
        }
        public void Reset()
        {
            m_strFileNames.Clear();
        }
        public int FileCount { get { return m_strFileNames.Count; } }
        public string GetFileName(int index)
        {
            return (string)m_strFileNames[index];
        }
    }

    #endregion

    #region Class : SendToMenuItem

    public class SendToMenuItem : ToolStripMenuItem
    {
        #region Protected Fields
        protected int m_iHorGap;
        protected ArrayList m_pItems;
        protected unsafe CSendToMenu* m_pWrap;
        protected bool m_bEnableBitmap;

        /// <summary>Поддержка замены пункта меню</summary>
        protected ToolStripMenuItem m_pReplacedItem;
        /// <summary>Поддержка замены пункта меню</summary>
        protected EventHandler m_pReplacedClickEventHandler;

        /// <summary>Поддержка замены пункта меню</summary>
        protected int nextMergeIndex;
        #endregion

        #region Constructor

        public unsafe SendToMenuItem()
        {
            // Создаем список
            m_iHorGap = 4;
            m_bEnableBitmap = true;
            m_pReplacedItem = null;
            m_pReplacedClickEventHandler = null;
            nextMergeIndex = 0;

            // Создаем список похожих пунктов
            m_pItems = new ArrayList();

            // Создаем контроллер
            CSendToMenu* pSTM = (CSendToMenu*)Module1.@new((uint)(2 * IntPtr.Size));
            // ConstructSendToMenu fills the two-pointer block; if it throws, the block is freed here
            // before the exception propagates, so the allocation is not lost. A null allocation
            // leaves m_pWrap null.
            try
            {
                m_pWrap = (pSTM != null) ? Module1.ConstructSendToMenu(pSTM, this) : null;
            }
            catch (Exception)
            {
                Module1.delete(pSTM);
                throw;
            }
        }
        #endregion

        #region Public Methods

        internal unsafe void AddItem(string strName, Bitmap pBmp, _ITEMIDLIST* pidl)
        {
            // Сохраняем данные пункта
            CSendToMenuItem item = new CSendToMenuItem();
            item.m_pbmpNormal = pBmp;
            item.m_pidl = pidl;
            // m_pItems and the entries' MergeIndex values grow together from zero, so the entry
            // with MergeIndex n is at index n in m_pItems; for example, the third AddItem call
            // stores index 2.
            m_pItems.Add(item);

            // Создаем пункт меню
            ToolStripMenuItem pMenuItem = new ToolStripMenuItem(strName);
            pMenuItem.Image = pBmp;

            // Обеспечиваем правильный порядок в меню при перекрытии пункта
            pMenuItem.MergeIndex = nextMergeIndex++;

            // Назначаем обработчик события
            pMenuItem.Click += new EventHandler(CustomClickItem);

            // Добавляем пункт в подменю
            DropDownItems.Add(pMenuItem);
        }

        protected unsafe void CustomClickItem(object sender, EventArgs args)
        {
            ToolStripMenuItem pItem = sender as ToolStripMenuItem;

            if (pItem != null)
            {
                // Finds the entry data by MergeIndex, relying on the AddItem invariant; changing
                // an entry's MergeIndex elsewhere would select the wrong pidl.
                CSendToMenuItem pSTMItem = (CSendToMenuItem)(m_pItems[pItem.MergeIndex]);

                // Raises this item's Click with empty args; subscribers add the file names, and
                // the loop below sends only what they added, so zero names sends nothing.
                SendToClickEventArgs e = new SendToClickEventArgs();

                // Вызываем обработчик клика
                OnClick(e);

                // Перемещаем файл
                for (int i = 0; i < e.FileCount; ++i)
                {
                    // Each name is copied to a COM-allocated UTF-16 buffer for the native call and
                    // freed straight after it, one allocation per file.
                    IntPtr pntr = Marshal.StringToCoTaskMemUni(e.GetFileName(i));
                    char* pchFileName = (char*)pntr.ToPointer();
                    Module1.SendFile(m_pWrap, pchFileName, pSTMItem.m_pidl);
                    Marshal.FreeCoTaskMem(pntr);
                }
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Включить/Выключить показ иконок 
        /// </summary>
        public bool EnableBitmap
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_bEnableBitmap; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bEnableBitmap = value;
                foreach (ToolStripItem pMenuItem in DropDownItems)
                    pMenuItem.Image = value ? ((CSendToMenuItem)m_pItems[pMenuItem.MergeIndex]).m_pbmpNormal : null;
            }
        }
        #endregion

        /// <summary>
        /// Takes the item's place in its menu and raises handler on this item's Click.
        /// </summary>
        public void Replace(MenuStrip menu, ToolStripMenuItem item, EventHandler handler)
        {
            m_pReplacedItem = item;
            m_pReplacedClickEventHandler = handler;
            Text = item.Text;
            Name = item.Name;
            MergeAction = item.MergeAction;
            MergeIndex = item.MergeIndex;
            Click += handler;
            ToolStripItemCollection items = item.Owner.Items;
            items.Insert(items.IndexOf(item), this);
            items.Remove(item);
        }

        #region Restore

        /// <summary>
        /// Восстанавливает состояние модуля - например,
        /// перед закрытием приложения.
        /// </summary>
        public void Restore()
        {
            if (m_pReplacedItem == null)
                return;
            if (Owner != null)
            {
                ToolStripItemCollection items = Owner.Items;
                items.Insert(items.IndexOf(this), m_pReplacedItem);
                items.Remove(this);
            }
            Click -= m_pReplacedClickEventHandler;
            m_pReplacedItem = null;
            m_pReplacedClickEventHandler = null;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Frees the entries' item ID lists and then the controller.
        /// </summary>
        protected override unsafe void Dispose(bool disposing)
        {
            if (m_pWrap != null)
            {
                foreach (CSendToMenuItem pSTMItem in m_pItems)
                    Module1.ShellFree(m_pWrap, pSTMItem.m_pidl);
                Module1.DeleteSendToMenu(m_pWrap, 1);
                m_pWrap = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
    #endregion
    #endregion
}
