/*
 * Presenter contract: a settable typed View, a ready callback and a ViewSet event.
 */
using System;
namespace PELMEDEX.ComponentModel.Mvp
{
   interface IPresenter<TView>
   {
      TView View { get; set; }
      void OnViewReady();
      event EventHandler ViewSet;
   }
}
