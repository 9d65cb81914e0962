local M = {}
function M:OnInit(...) print("flow/fs_gaming OnInit", ...) end
function M:PreEnter() print("flow/fs_gaming PreEnter") end
function M:OnEnter() print("flow/fs_gaming OnEnter") end
function M:OnExit() print("flow/fs_gaming OnExit") end
function M:Reset() print("flow/fs_gaming Reset") end
function M:OnDelete() print("flow/fs_gaming OnDelete") end
return M
