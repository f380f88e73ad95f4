/*
 * Drives a wizard step whose three text boxes describe how a request message is recognised: a
 * delivered-to address, subject words and message-body words. On Next, GetFilter turns the boxes
 * into one case-insensitive composite filter with three search blocks, and ComplexChange makes it
 * the only filter on the target task. When the page is shown, UpdateData reads such a filter back
 * into the boxes, so the three-block shape that GetFilter writes is exactly the shape that
 * reloading accepts. Virtual hooks pick the target task, decide when defaults apply and name the
 * filter. Subclasses must also set _taskWizardWrapper and _state before the shared methods run.
 */
using SyvaRex.Attributes;
using SyvaRex.Components.Interfaces;

namespace SyvaRex.PopMongerUI
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using SyvaRex.Components;
  using SyvaRex.PopMonger.HelpersTypes;
  using SyvaRex.PopMonger.Wizards;
  using SyvaRex.State;

  using Rensalio.PopMonger;
  using Rensalio.PopMonger.Filters;
using System.ComponentModel;

  [EditableWizard]
  public  class TaskStepSelectFilterBase : BaseUserControl, IWizardItem, IWizardEditable
  {
      private System.ComponentModel.IContainer components;
      protected Label labelHeader;
      protected Label labelFirstFilter;
      protected Label labelSecondFilter;
      protected Label labelThirdFilter;
      protected TextBox tbBlock1;
      protected TextBox tbBlock2;
      protected TextBox tbBlock3;
      /// <summary>
      /// Assigned by subclasses in Activate; nearly every method here dereferences it.
      /// </summary>
      protected TaskWizardWraper _taskWizardWrapper;
      protected TaskWizardState _state;

      /// <summary>
      /// Disposes the resources used by the control.
      /// </summary>
      /// <param name="disposing">A boolean value indicating whether any managed resources should be disposed.</param>
      protected override void Dispose(bool disposing) { if (disposing && components != null) { components.Dispose(); } base.Dispose(disposing); }

      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.labelHeader = new System.Windows.Forms.Label();
          this.labelFirstFilter = new System.Windows.Forms.Label();
          this.labelSecondFilter = new System.Windows.Forms.Label();
          this.labelThirdFilter = new System.Windows.Forms.Label();
          this.tbBlock1 = new System.Windows.Forms.TextBox();
          this.tbBlock2 = new System.Windows.Forms.TextBox();
          this.tbBlock3 = new System.Windows.Forms.TextBox();
          this.SuspendLayout();
          // 
          // labelHeader
          // 
          this.labelHeader.AutoSize = true;
          this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.labelHeader.Location = new System.Drawing.Point(21, 0);
          this.labelHeader.Name = "labelHeader";
          this.labelHeader.Size = new System.Drawing.Size(305, 16);
          this.labelHeader.TabIndex = 9;
          this.labelHeader.Text = "Unsubscribe and Remove Request - Filters";
          // 
          // labelFirstFilter
          // 
          this.labelFirstFilter.AutoSize = true;
          this.labelFirstFilter.Location = new System.Drawing.Point(21, 41);
          this.labelFirstFilter.Name = "labelFirstFilter";
          this.labelFirstFilter.Size = new System.Drawing.Size(466, 13);
          this.labelFirstFilter.TabIndex = 10;
          this.labelFirstFilter.Text = "If your contacts send messages to a specific email address to unsubscribe, type t" +
    "he address here:";
          // 
          // labelSecondFilter
          // 
          this.labelSecondFilter.AutoSize = true;
          this.labelSecondFilter.Location = new System.Drawing.Point(21, 90);
          this.labelSecondFilter.Name = "labelSecondFilter";
          this.labelSecondFilter.Size = new System.Drawing.Size(610, 13);
          this.labelSecondFilter.TabIndex = 11;
          this.labelSecondFilter.Text = "If your contacts unsubscribe by placing specific words in the subject line, type" +
    " a comma separated list of these words or phrases:";
          // 
          // labelThirdFilter
          // 
          this.labelThirdFilter.AutoSize = true;
          this.labelThirdFilter.Location = new System.Drawing.Point(21, 138);
          this.labelThirdFilter.Name = "labelThirdFilter";
          this.labelThirdFilter.Size = new System.Drawing.Size(625, 13);
          this.labelThirdFilter.TabIndex = 12;
          this.labelThirdFilter.Text = "If your contacts unsubscribe by placing specific words in the message body, type" +
    " a comma separated list of these words or phrases:";
          // 
          // tbBlock1
          // 
          this.tbBlock1.Location = new System.Drawing.Point(24, 57);
          this.tbBlock1.Name = "tbBlock1";
          this.tbBlock1.Size = new System.Drawing.Size(680, 20);
          this.tbBlock1.TabIndex = 13;
          // 
          // tbBlock2
          // 
          this.tbBlock2.Location = new System.Drawing.Point(24, 106);
          this.tbBlock2.Name = "tbBlock2";
          this.tbBlock2.Size = new System.Drawing.Size(680, 20);
          this.tbBlock2.TabIndex = 14;
          // 
          // tbBlock3
          // 
          this.tbBlock3.Location = new System.Drawing.Point(24, 154);
          this.tbBlock3.Name = "tbBlock3";
          this.tbBlock3.Size = new System.Drawing.Size(680, 20);
          this.tbBlock3.TabIndex = 15;
          // 
          // TaskStepSelectFilter
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.tbBlock3);
          this.Controls.Add(this.tbBlock2);
          this.Controls.Add(this.tbBlock1);
          this.Controls.Add(this.labelThirdFilter);
          this.Controls.Add(this.labelSecondFilter);
          this.Controls.Add(this.labelFirstFilter);
          this.Controls.Add(this.labelHeader);
          this.Name = "TaskStepSelectFilter";
          this.Size = new System.Drawing.Size(725, 191);
          this.ResumeLayout(false);
          this.PerformLayout();

      }
      #endregion

    public TaskStepSelectFilterBase(IServiceProvider provider)
    {
      InitializeComponent();
      _serviceProvider = provider;
    }

    #region IWizardItem
    public virtual void Activate(WizardPageInfo info)
    {
      _active = true;
      SetDefaultButtonsState(info);
      SetDefaultChunks(info);
      info.PathType = PathItemType.Wizard;
    }

    /// <summary>
    /// Builds the page menu from the service provider, the task's mailbox and the wrapper's task
    /// collection, then adds a back entry to Step 1 that carries the same wrapper in Add mode.
    /// </summary>
    protected virtual void InstalPageMenu(WizardPageInfo info)
    {
      InstallMenu.InstallInbound(info, _serviceProvider);
      InstallMenu.InstallMailBox(info, _taskWizardWrapper.Task.Mailbox);

      InstallMenu.IntsallTasks(info, MovementWizardHelper.GetTaskCollection(_taskWizardWrapper));

      info.BackItems.Add(new WizardPageInfo(States.TaskStepSelectType, "Step 1",
                                                   PathItemType.Wizard, _taskWizardWrapper, CommandType.Add));
    }

    /// <summary>
    /// Replaces the target task's filters with the one built from the current text, then advances
    /// the state; it always reports success.
    /// </summary>
    public bool NextAction()
    {
      var filter = GetFilter();
      ComplexChange(filter);
      _active = true;
      _state.NextAction();
      return true;
    }

    public bool BackAction()
    {
      // The exit prompt runs only when Change is true, and its answer decides whether leaving is
      // allowed; the state steps back only when it is.
      var approved = !Change || UserApprove.UserAproveWizardExit(this);
      if (approved) _state.BackAction();
      return approved;
    }
    #endregion

    #region IFilterControl methods
    protected void ComplexChange(IFilter filter)
    {
      // Clearing before adding leaves exactly one filter, which is the count UpdateData requires.
      ClearFilters();
      AddFilter(filter);
    }

    protected void ClearFilters()
    {
      if (IsConfirmationStep())
      {
        ClearFilters(_taskWizardWrapper.ConfirmationTask);
      }
      else
      {
        ClearFilters(_taskWizardWrapper.Task);
      }
    }

    #endregion

    #region IWizardEditable
    public bool Change
    {
      get { return SyvaRex.Components.ControlsChecker.Changes(_controlsDic); }
    }

    public void Apply() { }

    /// <summary>
    /// Returns _active, which Activate and NextAction set to true.
    /// </summary>
    public bool Deactivate()
    {
      return _active;
    }

    public string Next
    {
      get { return _state.Next; }
    }

    public string Back
    {
      get { return _state.Back; }
    }
    #endregion

    protected void SetDefaultButtonsState(WizardPageInfo info)
    {
      info.CanBack = true;
      info.CanNext = true;
      // Apply stays visible but disabled on this step.
      info.CanApply = false;

      info.VisibleBack = true;
      info.VisibleNext = true;
      info.VisibleApply = true;
    }

    protected void SetDefaultChunks(WizardPageInfo info)
    {
      info.TabName = "ribbonInboundTab";
      info.Chunks.Clear();
    }

    protected void AddFilter(IFilter filter, CheckMailTask task)
    {
      task.Filters.Add(filter);
    }

    protected void AddFilter(IFilter filter)
    {
      if (IsConfirmationStep())
      {
        AddFilter(filter, _taskWizardWrapper.ConfirmationTask);
      }
      else
      {
        AddFilter(filter, _taskWizardWrapper.Task);
      }
    }

    protected void ClearFilters(CheckMailTask task)
    {
      // A null task is skipped without error.
      if (task != null)
      {
        task.Filters.Clear();
      }
    }

    protected void SetValues()
    {
      if (_taskWizardWrapper.IsForEdit)
      {
        SetValuesForEdit();
      }
      else
      {
        SetValuesForNew();
      }
    }

    protected void SetValuesForNew()
    {
      // A new task gets the page defaults when IsSetDefault allows it; otherwise the page reloads
      // whatever filter the task already has, such as one written by an earlier Next.
      if (IsSetDefault())
      {
        SetPageDefault();
        return;
      }

      if (IsConfirmationStep())
      {
        UpdateData(_taskWizardWrapper.ConfirmationTask.Filters);
      }
      else
      {
        UpdateData(_taskWizardWrapper.Task.Filters);
      }
    }

    protected virtual bool IsSetDefault()
    {
      // The base class always applies defaults for a new task.
      return true;
    }

    protected virtual void SetLabels()
    {
    }

    protected void SetValuesForEdit()
    {
      if (IsConfirmationStep())
      {
        UpdateData(_taskWizardWrapper.ConfirmationTask.Filters);
      }
      else
      {
        UpdateData(_taskWizardWrapper.Task.Filters);
      }

      // Labels are set here because the edit path never runs SetPageDefault, which is where the
      // subclass sets them for new tasks.
      SetLabels();
    }

    protected void UpdateData(FilterCollection collection)
    {
      // A filter set of any other shape leaves the text boxes as they were.
      if (IsBlockCountInvalid(collection)) return;
      var filter = collection[0] as PopMongerFilterComposite;
      tbBlock1.Text = FilterStringCombiner.Restore(filter.SearchBlocks[0].Block.SearchStrings.ToArray());
      tbBlock2.Text = FilterStringCombiner.Restore(filter.SearchBlocks[1].Block.SearchStrings.ToArray());
      tbBlock3.Text = FilterStringCombiner.Restore(filter.SearchBlocks[2].Block.SearchStrings.ToArray());
    }

    protected  bool IsBlockCountInvalid(FilterCollection collection)
    {
      // Returns true when the collection is unusable: anything other than exactly one filter, or a
      // first filter that is not a composite with 3 blocks. For example, two filters give true, and
      // UpdateData returns without reading anything.
      return collection.Count != 1 || !(collection[0] is PopMongerFilterComposite) || !(collection[0] as PopMongerFilterComposite).SearchBlocks.Count.Equals(3);
    }

    /// <summary>
    /// This function only called with new wizard
    /// </summary>
    protected virtual  void SetPageDefault()
    {
      tbBlock1.Clear();
      tbBlock2.Clear();
      tbBlock3.Clear();
    }

    protected PopMongerFilterComposite GetFilter()
    {
      var headerBlock = new PopMongerFilterComposite();
      SetFilterName(headerBlock);
      // Emptied so the composite holds only the three blocks added below, in the order UpdateData
      // reads them.
      headerBlock.SearchBlocks.Clear();
      // The address box is stored as one exact-match string without splitting, unlike the subject
      // and body boxes.
      var composReq = new BlockCompositeElem(new SearchBlock()
      {
        SearchArea = SearchArea.To,
        SearchType = (SearchType.Matches),
        SearchStrings = {
                   tbBlock1.Text
                }
      });
      // The address block is joined with Or, while the subject and body blocks use And.
      composReq.SearchOperation = SearchOperation.OR;
      headerBlock.SearchBlocks.Add(composReq);
      {
        var subjectBlock = new SearchBlock
          {
            SearchArea = SearchArea.Subject,
            SearchType = (SearchType.Contains)
          };
        subjectBlock.SearchStrings.AddRange(FilterStringCombiner.Split(tbBlock2.Text));
        BlockCompositeElem compos = new BlockCompositeElem(subjectBlock);

        compos.SearchOperation = (SearchOperation.AND);
        headerBlock.SearchBlocks.Add(compos);
        {
          var messageBlock = new SearchBlock
            {
              SearchArea = SearchArea.Body,
              SearchType = (SearchType.Contains)
            };
          messageBlock.SearchStrings.AddRange(FilterStringCombiner.Split(tbBlock3.Text));
          BlockCompositeElem contBlock = new BlockCompositeElem(messageBlock);
          contBlock.SearchOperation = (SearchOperation.AND);
          headerBlock.SearchBlocks.Add(contBlock);
          // Matching ignores letter case, and BounceFailure is turned off.
          headerBlock.CaseInsensitive = true;
          headerBlock.BounceFailure = false;
          return headerBlock;
        }
      }
    }

    protected virtual bool IsConfirmationStep()
    {
      // By default the page writes to and reads from the confirmation task.
      return true;
    }

    protected virtual void SetFilterName(IFilter filter)
    {
      filter.Name = "Filter";
    }

    #region IWizardEditable Members

    public string WizardEntityName
    {
      get { return null; }
    }

    #endregion

    #region IWizardEditable Members

    public bool AllWizardChange
    {
        get
        {
          if (!_taskWizardWrapper.IsForEdit)
          {
            return true;
          }
          // A new task always counts as changed. For an edited task, the non-short-circuit |
          // evaluates Change even when IsCounterPart already returns true.
          return _taskWizardWrapper.IsCounterPart() | this.Change;
        }
    }

    #endregion

  }
}
