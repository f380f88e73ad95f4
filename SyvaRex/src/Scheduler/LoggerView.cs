using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using DataGrid = System.Windows.Forms.DataGrid;

using System.Data.SQLite;

using SyvaRex.Components;
using SyvaRex.State;
using SyvaRex.Scheduler.HelperTypes;
using Rensalio.Common.Log;

namespace SyvaRex.Scheduler
{
  /// <summary>
  /// Панель просмотра лога.
  /// </summary>
  public partial class LoggerView : UserControl, IWizardItem, IObjectEditor
  {
    private WizardControl _wizard;
    private IServiceProvider _serviceProvider;

    /// <summary>
    /// Враппер <see cref="LogKeper"/>.
    /// </summary>
    private LoggerViewWraper _loggerViewWraper = null;

    public LoggerView(IServiceProvider provider)
    {
      _serviceProvider = provider;

      InitializeComponent();

      // Установка начальных настроек.
      SetDefaultValues();
    }

    #region IObjectEditor Members

    /// <summary>
    /// Отображает внутреннее состояние окна.
    /// </summary>
    /// <param name="obj"></param>
    public void Show(object obj)
    {
      if (!(obj is LoggerViewWraper))
      {
        throw new ArgumentException("obj hasn't LoggerViewWraper type.");
      }

      _loggerViewWraper = (obj as LoggerViewWraper);

      // Установка начальных настроек.
      _wizard.SetPage(States.SchedulerLogView);

      // обновить содержимое
      UpdateContent(_loggerViewWraper.List);
    }

    /// <summary>
    /// Сохранить значение.
    /// </summary>
    public void Apply()
    {
    }

    /// <summary>
    /// Сохранить значение и убрать окно.
    /// </summary>
    public bool Deactivate()
    {
      return true;
    }

    /// <summary>
    /// Был ли изменен объект.
    /// Вызывается при деактивации окна и при выходе из приложения.
    /// </summary>
    public bool Change
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Мастер-окно.
    /// </summary>
    public WizardControl Wizard
    {
      get
      {
        return _wizard;
      }
      set
      {
        _wizard = value;
      }
    }

    /// <summary>
    /// Состояние нажатия на клавишу Help.
    /// </summary>
    public bool Active
    {
      get
      {
        return false;
      }
      set { }
    }

    /// <summary>
    /// Перейти к следующему действию.
    /// </summary>
    public bool NextAction()
    {
      return true;
    }

    /// <summary>
    /// Перейти к предыдущему действию.
    /// </summary>
    public bool BackAction()
    {
      return true;
    }

    #endregion

    #region IWizardItem Members

    /// <summary>
    /// Активация окна.
    /// </summary>
    /// <param name="info">Параметры мастера для данного окна.</param>
    public void Activate(WizardPageInfo info)
    {
      SetDefaultValues();

      info.CanBack = true;
      info.CanNext = false;
      info.CanApply = false;

      info.VisibleBack = true;
      info.VisibleNext = true;
      info.VisibleApply = true;

      info.Name = States.SchedulerLogView;
      info.DisplayName = "Log view";
      info.OnlineHelp = Resources.UrlHelp.SchedulerPage;
      info.TabName = "ribbonSchedulerTab";
      info.Chunks.Clear();
    }

    /// <summary>
    /// Следующий Wizard.
    /// В данном случае это общая настройка АП.
    /// </summary>
    public string Next
    {
      get
      {
        return States.Scheduler;
      }
    }

    /// <summary>
    /// Предыдущий Wizard.
    /// В данном случае это общая настройка АП.
    /// </summary>
    public string Back
    {
      get
      {
        return States.Scheduler;
      }
    }

    #endregion

    /// <summary>
    /// Обновление содержимого View.
    /// </summary>
    /// <param name="list">Строки.</param>
    private void UpdateContent(List<LogMes> list)
    {
      for (int i = 0; i < list.Count; i++)
      {
        AddStringToLogView(list[i]);
      }
    }

    /// <summary>
    /// Добавить новое сообщение в конец списка.
    /// </summary>
    /// <param name="mes">Сообщение.</param>
    private void AddStringToLogView(LogMes mes)
    {
      // Не показываем сообщения типа TimeStamp.
      if (mes.Detail == Rensalio.Common.LogDetail.Detailed)
      {
        return;
      }

      // добавляем в конец
      DataGridViewRow row = new DataGridViewRow();

      // перекрашивание строк
      if (mes.LogMessageType == LogMessageType.Error)
      {
        DataGridViewCellStyle style = new DataGridViewCellStyle();
        style.BackColor = Color.LightCoral;
        row.DefaultCellStyle = style;
      }
      else if (mes.LogMessageType == LogMessageType.Warning)
      {
        DataGridViewCellStyle style = new DataGridViewCellStyle();
        style.BackColor = Color.Yellow;
        row.DefaultCellStyle = style;
      }

      object[] values = new object[3];

      switch (mes.LogMessageType)
      {
        case Rensalio.Common.Log.LogMessageType.Error:
          values[0] = "Error";
          break;
        case Rensalio.Common.Log.LogMessageType.Warning:
          values[0] = "Warning";
          break;
        case Rensalio.Common.Log.LogMessageType.Info:
        default:
          values[0] = "Infomation";
          break;
      }
      
      values[1] = mes.Time.ToString();
      values[2] = mes.Message;

      row.CreateCells(dataGridViewLog, values);
      dataGridViewLog.Rows.Add(row);
    }

    /// <summary>
    /// Очистить контроллы.
    /// </summary>
    private void ClearControls()
    {
      dataGridViewLog.Rows.Clear();
    }

    private void SetDefaultValues()
    {
      ClearControls();
    }

    #region WizardCondition

    public string WizardEntityName
    {
      get
      {
        return null;
      }
    }

    #endregion

    private void btnClear_Click(object sender, EventArgs e)
    {
      // еще не пришло ни одно сообщение - нечего очищять
      if (_loggerViewWraper == null)
      {
        return;
      }

      if (dataGridViewLog.RowCount > 0)
      {
        DialogResult dr = MessageBox.Show("Clear the saved log for mailbox?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        switch (dr)
        {
          case DialogResult.No:
            {
              // когда игнорируем очищение - ничего не делаем и выходим.
              break;
            }
          case DialogResult.Yes:
            {
              dataGridViewLog.Rows.Clear();

              // очищаем лог в БД.
              try
              {
                (_serviceProvider as SyvaRexApplication).LogKeper.DeleteMailBox(_loggerViewWraper.MailBox);
              }
              catch (System.Net.Sockets.SocketException)
              {
                // это серьезное исключение, но в данном случае если сервис
                // не работает - то и чистить не обязательно.
              }

              break;
            }
              
          default:
            {
              return;
            }
        }
      }
    }
  }
}
