local M = {}
function M:OnInit(...) print("flow/fs_gameinit OnInit", ...) end
function M:PreEnter() print("flow/fs_gameinit PreEnter") end
function M:OnEnter() print("flow/fs_gameinit OnEnter") end
function M:OnExit() print("flow/fs_gameinit OnExit") end
function M:Reset() print("flow/fs_gameinit Reset") end
function M:OnDelete() print("flow/fs_gameinit OnDelete") end
return M
